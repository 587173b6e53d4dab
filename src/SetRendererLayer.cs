/*
 * Reapplies the sorting layer and order to rend every frame, so inspector edits show immediately.
 */
using UnityEngine;

public class SetRendererLayer : MonoBehaviour
{
	public Renderer rend;
	public int order;
	public string layer = "Default";
	
	void Update () {
		rend.sortingLayerName = layer;
		rend.sortingOrder = order;
	}
}

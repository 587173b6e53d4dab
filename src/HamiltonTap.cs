/*
 * Forwards a click on this node's collider to Hamilton's lobo or ciervo puzzle, as chosen by
 * isLobo.
 */
using UnityEngine;

public class HamiltonTap : MonoBehaviour
{
	public bool isLobo = true;
	
	void OnMouseDown()
	{
		if(isLobo)
		{
			Hamilton.instance.TappedLobo(GetComponent<LabyNode>());
		}else{
			Hamilton.instance.TappedCiervo(GetComponent<LabyNode>());
		}
	}
}

/*
 * Editor helper: ticking doit builds five concentric closed rings of LabyNode children with radii
 * 1 to 5. Each node is linked both ways to its ring neighbours, and the rings are not linked to
 * each other.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class NewBehaviourScript : MonoBehaviour {
	public bool doit;
	
	void Process()
	{
		for(float layer = 0; layer < 5; layer++)
		{
			DoCircle(layer + 1);
		}
	}
	
	void DoCircle (float _radius)
	{
		float circumference = _radius * 2 * Mathf.PI;
		// Nodes sit about 0.5 units of arc apart before scaling; radius 1 gives 6.28 / 0.5 ≈
		// 12.57, which rounds to 13 nodes.
		int spaces = Mathf.RoundToInt(circumference / 0.5f);
		float angle = 2 * Mathf.PI / spaces;
		LabyNode first = null;
		LabyNode last = null;
		for(int i = 0; i < spaces; i++)
		{
			GameObject node = new GameObject(_radius.ToString() + "_" + i.ToString());
			node.transform.SetParent(this.transform);
			node.transform.localPosition = new Vector3(Mathf.Cos(angle * i), Mathf.Sin(angle * i), 0) * _radius * 0.0815f;
			LabyNode nodeScr = node.AddComponent<LabyNode>();
			nodeScr.connected = new List<LabyNode>();
			// Each new node links both ways to the previous one.
			if(first == null){
				first = nodeScr;
			}else{
				nodeScr.connected.Add(last);
				last.connected.Add(nodeScr);
			}
			last = nodeScr;
		}
		// Closes the ring by joining the last node back to the first.
		first.connected.Add(last);
		last.connected.Add(first);
	}
	
	void Update () {
		Debug.Log("hi2");
		if(doit)
		{
			// Cleared before Process so that one tick builds the rings only once.
			doit = false;
			Process();
		}
	}
}

/*
 * Runs two edge-tracing puzzles on LabyNode graphs: the lobo graph is playable only by day and the
 * ciervo graph only by night, as reported by Cycle.instance. The first tap picks a start node, and
 * each later tap on a neighbour of the current node records that edge and draws a Union segment
 * for it. Retracing an edge, or the phase ending before the puzzle is solved, clears that trace. A
 * puzzle is won once every edge of its graph is in its path.
 */
using UnityEngine;
using System.Collections.Generic;

public class Hamilton : MonoBehaviour
{
	public List<LabyNode> ciervo;
	public List<LabyNode> lobo;
	
	/// <summary>
	/// Averages the two traces' edge counts against 14 and 21; for example, 7 lobo edges and no
	/// ciervo edges give 0.5 × 0.5 = 0.25. It reads 1 only when both puzzles are won.
	/// </summary>
	public float prog
	{
		get
		{
			if(ciervoWon && loboWon)
				return 1;
			
			float loboProg = loboPath.Count / 14f;
			float ciervoProg = ciervoPath.Count / 21f;
			
			return 0.5f * loboProg + 0.5f * ciervoProg;
		}
	}
	
	public List<LabyNode[]> ciervoPath;
	public List<LabyNode[]> loboPath;
	public List<Union> loboPathUnion;
	public List<Union> ciervoPathUnion;

	public GameObject cursor;
	
	public static Hamilton instance;
	
	// Use this for initialization
	void Start ()
	{
		instance = this;
		loboPath = new List<LabyNode[]>();
		ciervoPath = new List<LabyNode[]>();
		loboPathUnion = new List<Union>();
		ciervoPathUnion = new List<Union>();
	}
	
	public LabyNode prevLobo;
	public LabyNode prevCiervo;
	
	public GameObject loboGO;
	public GameObject ciervoGO;

	private bool loboWon = false;
	private bool ciervoWon = false;
	// Update is called once per frame
	public void Update ()
	{
		// The cursor marks the current end of the trace for whichever phase is active, and hides
		// while that trace has no start node or is already won.
		if((prevLobo == null || loboWon) && Cycle.instance.isDay)
		{
			cursor.SetActive(false);
		}else if(Cycle.instance.isDay)
		{
			cursor.SetActive(true);
			cursor.transform.position = prevLobo.transform.position;
		}
		
		if((prevCiervo == null || ciervoWon) && !Cycle.instance.isDay)
		{
			cursor.SetActive(false);
		}else if(!Cycle.instance.isDay)
		{
			cursor.SetActive(true);
			cursor.transform.position = prevCiervo.transform.position;
		}
		
		loboGO.gameObject.SetActive(Cycle.instance.isDay);
		ciervoGO.gameObject.SetActive(!Cycle.instance.isDay);
		
		// This runs every frame while the other phase is active, so an unsolved trace is wiped as
		// soon as its phase ends.
		if(!Cycle.instance.isDay && !loboWon)
		{
			LostLobo();
		}
		
		if(Cycle.instance.isDay && !ciervoWon)
		{
			LostCiervo();
		}
	}
	
	public void TappedLobo(LabyNode _node)
	{
		if(loboWon)
			return;
		if(!Cycle.instance.isDay)
			return;
		
		if(prevLobo == null)
		{
			prevLobo = _node;
			return;
		}
		
		// Taps on nodes not connected to the current one are ignored, with no reset.
		if(prevLobo.connected.Contains(_node))
		{
			// Edges are undirected, so both orientations count as a repeat.
			bool repeated = false;
			for(int i = 0; i < loboPath.Count; i++)
			{
				if((loboPath[i][0] == prevLobo && loboPath[i][1] == _node) || (loboPath[i][0] == _node && loboPath[i][1] == prevLobo))
				{
					repeated = true;
				}
			}
			
			// Walking an edge twice fails the puzzle and clears the whole trace.
			if(repeated)
			{
				LostLobo();
				return;
			}
			
			loboPath.Add(new LabyNode[]{prevLobo, _node});
			Union u = Union.maker.Unite(_node.transform.position, prevLobo.transform.position);
			loboPathUnion.Add(u);
			u.transform.SetParent(loboGO.transform);
			prevLobo = _node;
			
			// Checks every edge reachable from each node in lobo, in both directions, against the
			// path; any uncovered edge leaves complete false.
			bool complete = true;

			for(int i = 0; i < lobo.Count; i++)
			{
				LabyNode l1 = lobo[i];
				
				for(int j = 0; j < lobo[i].connected.Count; j++)
				{
					LabyNode l2 = lobo[i].connected[j];
					
					bool covered = false;
					for(int k = 0; k < loboPath.Count; k++)
					{
						if((loboPath[k][0] == l1 && loboPath[k][1] == l2) || (loboPath[k][0] == l2 && loboPath[k][1] == l1))
						{
							covered = true;
						}
					}
					complete = complete && covered;
				}
			}
			loboWon = complete;
		}
	}
	
	public void LostCiervo ()
	{
		prevCiervo = null;
		ciervoPath.Clear();
		for(int i = 0; i < ciervoPathUnion.Count; i++)
		{
			// Detaching first matters: loboGO and ciervoGO are deactivated when their phase ends,
			// and a Union under an inactive parent would never run Update to finish fading and
			// destroy itself.
			ciervoPathUnion[i].transform.SetParent(null);
			ciervoPathUnion[i].Dissipate(0.5f);
		}
		ciervoPathUnion.Clear();
	}
	
	public void LostLobo ()
	{
		prevLobo = null;
		loboPath.Clear();
		for(int i = 0; i < loboPathUnion.Count; i++)
		{
			loboPathUnion[i].transform.SetParent(null);
			loboPathUnion[i].Dissipate(0.5f);
		}
		loboPathUnion.Clear();
	}
	
	/// <summary>
	/// Same steps as TappedLobo, but for the ciervo graph, and it accepts taps only at night.
	/// </summary>
	public void TappedCiervo(LabyNode _node)
	{
		if(ciervoWon)
			return;
		if(Cycle.instance.isDay)
			return;
		
		if(prevCiervo == null)
		{
			prevCiervo = _node;
			return;
		}
		
		if(prevCiervo.connected.Contains(_node))
		{
			bool repeated = false;
			for(int i = 0; i < ciervoPath.Count; i++)
			{
				if((ciervoPath[i][0] == prevCiervo && ciervoPath[i][1] == _node) || (ciervoPath[i][0] == _node && ciervoPath[i][1] == prevCiervo))
				{
					repeated = true;
				}
			}
			
			if(repeated)
			{
				LostCiervo();
				return;
			}
			
			ciervoPath.Add(new LabyNode[]{prevCiervo, _node});
			Union u = Union.maker.Unite(_node.transform.position, prevCiervo.transform.position);
			ciervoPathUnion.Add(u);
			u.transform.SetParent(ciervoGO.transform);
			prevCiervo = _node;
			
			bool complete = true;

			for(int i = 0; i < ciervo.Count; i++)
			{
				LabyNode l1 = ciervo[i];
				
				for(int j = 0; j < ciervo[i].connected.Count; j++)
				{
					LabyNode l2 = ciervo[i].connected[j];
					
					bool covered = false;
					for(int k = 0; k < ciervoPath.Count; k++)
					{
						if((ciervoPath[k][0] == l1 && ciervoPath[k][1] == l2) || (ciervoPath[k][0] == l2 && ciervoPath[k][1] == l1))
						{
							covered = true;
						}
					}
					complete = complete && covered;
				}
			}
			ciervoWon = complete;
		}
	}
}

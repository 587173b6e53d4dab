/*
 * Lets the player drag one of two balls, red or blue, across a graph of LabyNode objects from
 * origin to end; red can move only at night and blue only by day. Each ball keeps the ordered
 * nodes it has visited and one Union per step. A ball may not enter any node on the other ball's
 * path, and dragging back onto the previous node undoes the last step. The static redbb and bluebb
 * let prog report combined progress, and the shared won flag freezes both balls once both have
 * reached their ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class LabyBolitas : MonoBehaviour {
    
    public LabyNode origin, end, current;
    bool onDrag = false;
    public GameObject graphic;
    public Color red;
    public Color blue;
    public Color grey;
    /// <summary>
    /// Shared by every instance; it is set only when a ball finishes while the other ball is
    /// already finished.
    /// </summary>
    static public bool won = false;
    bool finished = false;
    public bool redBall;
    public LabyBolitas other;
	// Use this for initialization
	void Start () {
        current = origin;
        transform.position = current.transform.position;

        path = new List<LabyNode>();
        path.Add(current);

        if (redBall)
            redbb = this;
        else

            bluebb = this;
    }

    static public float prog
    {
        get
        {
            // Each finished ball adds 0.5, so red alone gives 0.5 and both give 1; both balls must
            // have run Start first.
            return (redbb.finished?.5f:0) + (bluebb.finished ? .5f : 0);
        }
    }
    void OnMouseDown()
    {
        onDrag = true;
    }
    static public LabyBolitas redbb, bluebb;
	// Update is called once per frame
	void Update () {
        if (redBall)
        {
            if (finished)
                graphic.GetComponent<Renderer>().material.color = Color.white;
            else if (Cycle.instance.isDay)
                graphic.GetComponent<Renderer>().material.color = grey;
            else
                graphic.GetComponent<Renderer>().material.color = red;

        }
        if (!redBall)
        {
            if (finished)
                graphic.GetComponent<Renderer>().material.color = Color.white;
            else if (!Cycle.instance.isDay)
                graphic.GetComponent<Renderer>().material.color = grey;
            else
                graphic.GetComponent<Renderer>().material.color = blue;

        }
        // The visible graphic eases toward the current node, not the cursor, so it slides onto
        // each reached node while transform itself follows the mouse.
        graphic.transform.position = Vector3.Lerp(graphic.transform.position, current.transform.position, Time.deltaTime * 10);
        // Clearing onDrag here ends a drag in progress when the day flips into the ball's locked
        // phase.
        if((Cycle.instance.isDay && redBall) || (!Cycle.instance.isDay && !redBall))
        {
            onDrag = false;
            return;
        }
        if (won)
            return;
        if (Input.GetMouseButtonUp(0))
        {
            onDrag = false;
        }
        if (onDrag)
        {
            Ray _pointRay = Camera.main.ScreenPointToRay(Input.mousePosition);
            // A horizontal plane at the ball's height, so the cursor ray gives a drag point on
            // that plane.
            Plane _plane = new Plane(Vector3.up, transform.position);

            float _rayDistance;
            if (_plane.Raycast(_pointRay, out _rayDistance))
            {
                transform.position = _pointRay.GetPoint(_rayDistance);

                List<LabyNode> nextPosible = new List<LabyNode>();
                for (int i = 0; i < current.connected.Count; i++)
                {
                    // Candidates are neighbours within 0.33 units of the drag point that are not
                    // on the other ball's path.
                    if (Vector3.Distance(current.connected[i].transform.position, transform.position) < 0.33f && !(other.path.Contains(current.connected[i])))
                    {
                        nextPosible.Add(current.connected[i]);
                    }
                }
                if (nextPosible.Count > 0)
                {
                    float closest = float.MaxValue;
                    LabyNode dest = null;
                    for (int j = 0; j < nextPosible.Count; j++)
                    {
                        if (Vector3.Distance(nextPosible[j].transform.position, transform.position) < closest)
                        {
                            dest = nextPosible[j];
                            closest = Vector3.Distance(nextPosible[j].transform.position, transform.position);
                        }
                    }
                    // A new node extends the path, with a Union between the two nodes; a node
                    // already on the path only matters if it is the previous one.
                    if (!path.Contains(dest))
                    {
                        Union uni = Union.maker.Unite(current.transform.position, dest.transform.position);
                        pathUnion.Add(uni);
                        uni.gameObject.transform.parent = this.transform.parent;
                        current = dest;
                        path.Add(current);
                            if (current == end)
                            {
                                finished = true;
                                if (other.finished)
                                    won = true;
                            }
                        
                    }
                    else if(dest == path[path.Count-2]) //devuelvalo a la mierda
                    {
                        // Undo example: with path [A,B,C] and unions [AB,BC], removing C leaves
                        // Count 2, so index 1 drops BC and current becomes B.
                        path.RemoveAt(path.Count -1 );
                        Destroy(pathUnion[path.Count - 1].gameObject);
                        pathUnion.RemoveAt(path.Count - 1);
                        current = path[path.Count - 1];
                        if (finished)
                            finished = false;
                    }
                }
            }
        }
        else
            transform.position = current.transform.position;
	}
    public List<LabyNode> path;
    public List<Union> pathUnion;
}

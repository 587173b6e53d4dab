/*
 * Holds a node's neighbour list and the obstacle and init flags read by the obstacle puzzle, plus
 * NextPosTo, which turns a drag into a position along one edge. Update draws a debug line for each
 * link that both nodes list.
 */
using UnityEngine;
using System.Collections.Generic;

public class LabyNode : MonoBehaviour
{
    public List<LabyNode> connected;

    public bool obstacle, init;
    #region Input
    public struct InputResult
    {
        public Vector3 newpos;
        public LabyNode node;
    }

    public static InputResult NextPosTo(LabyNode _node, Vector3 _point, Vector3 _current)
    {
        LabyNode r_node = null;
        Vector3 r_pos = _current;
        LabyNode lastPossible = null;
        float lastBest = 0;
        for (int i = 0; i < _node.connected.Count; i++)
        {

            // Projects the drag vector onto each edge and keeps the edge with the longest
            // projection.
            Vector3 proj = Vector3.Project(_point-_current, _node.connected[i].transform.position - _node.transform.position);
            // An angle under 90 keeps only projections pointing toward the neighbour, so edges
            // leading away from the drag are skipped.
            if (lastBest < proj.magnitude && Vector3.Angle(proj, _node.connected[i].transform.position - _node.transform.position) < 90)
            {
                lastPossible = _node.connected[i];
                lastBest = proj.magnitude;
            }
        }
        if (lastPossible != null)
        {
            Vector3 novaProj = Vector3.Project(_point - _current, lastPossible.transform.position - _node.transform.position);
            // This is the offset from this node along the chosen edge. Example: node at origin, an
            // edge of length 2 along x, current (0.5,0,0) and point (3,0,1) give (3,0,0). That is
            // past the edge end, so the neighbour is returned and the position is clamped to
            // (2,0,0).
            Vector3 direction = Vector3.Project(_current + novaProj - _node.transform.position, lastPossible.transform.position - _node.transform.position);
            Vector3 nextPos = _node.transform.position + direction;
            Vector3 correctNextPos = _node.transform.position + (nextPos - _node.transform.position).normalized * Mathf.Clamp((_node.transform.position - nextPos).magnitude, 0, Vector3.Distance( lastPossible.transform.position,_node.transform.position));
            if ((_node.transform.position - nextPos).magnitude >= Vector3.Distance(lastPossible.transform.position, _node.transform.position))
            {
                
                r_node = lastPossible;
            }
            r_pos = correctNextPos;
        }
        // With no qualifying edge, node is null and newpos is _current.
        return new InputResult() { node = r_node, newpos = r_pos };
    }
    #endregion
    void Update()
    {
        for (int i = 0; i < connected.Count; i++)
        {
            for (int x = 0; x < connected[i].connected.Count; x++)
            {
                if (connected[i].connected[x] == this)
                {
                    Debug.DrawLine(connected[i].transform.position, transform.position);
                }
            }
        }
    }
}

/*
 * Runs a path puzzle. By day the player taps nodes, starting on an init node and then adding an
 * unvisited neighbour of the last node, with a Union between them. Tapping an obstacle after
 * starting clears the path and dissipates the unions. Obstacles are coloured only at night, when
 * progress is wiped, and by day only the valid next nodes are highlighted.
 */
using UnityEngine;
using System.Collections.Generic;

public class Obstaculos : MonoBehaviour
{

    public static Obstaculos instance;
    public List<LabyNode> allNodes;
    public List<LabyNode> path;
    private List<Union> unions;
    public bool won;
    /// <summary>
    /// Eight nodes count as full progress, so a four-node path reports 0.5.
    /// </summary>
    public float prog { get { return won? 1: (float)path.Count / 8; } }

    public Color possibleColor = Color.white;
    public Color obstacleColor = Color.red;
    void Start()
    {
        instance = this;
        path = new List<LabyNode>();
        unions = new List<Union>();
    }


    public void Tapped(LabyNode _node)
    {
        if (won || !Cycle.instance.isDay)
            return;
        // With an empty path, only an init node starts it, and obstacle taps do nothing.
        if (path.Count > 0)
        {
            if (_node.obstacle)
            {
                Lose();
            }
            else if (!path.Contains(_node) && path[path.Count - 1].connected.Contains(_node))
            {
                Union uni = Union.maker.Unite(_node.transform.position, path[path.Count - 1].transform.position);
                unions.Add(uni);
                uni.transform.SetParent(transform.parent);
                path.Add(_node);
                // The starting init node is already on the path, so winning means reaching a
                // different init node.
                if (_node.init)
                {
                    won = true;
                }
            }
        }
        else if (_node.init)
        {
            path.Add(_node);
        }
    }

    void Lose()
    {
        path.Clear();
        for (int i = 0; i < unions.Count; i++)
        {
            unions[i].Dissipate(.5f);
        }

        unions.Clear();
    }
    // Update is called once per frame
    void Update()
    {
        // Runs every night frame; after the first, unions is empty, so only the clear repeats.
        if (!Cycle.instance.isDay && !won)
        {
            Lose();
        }
        for (int i = 0; i < allNodes.Count; i++)
        {
            // Child 0 holds each node's highlight renderer and child 1 holds the marker shown on
            // init nodes by day, so the child order must be kept.
            if (allNodes[i].init)
                allNodes[i].transform.GetChild(1).gameObject.SetActive(Cycle.instance.isDay);
            if (Cycle.instance.isDay)
            {
                if (won)
                    allNodes[i].transform.GetChild(0).GetComponent<Renderer>().material.color = Color.clear;
                else
                {
                    if (path.Count > 0)
                    {
                        // Mirrors the Tapped rule, lighting exactly the nodes a tap would add.
                        if (!path.Contains(allNodes[i]) && path[path.Count - 1].connected.Contains(allNodes[i]))
                        {
                            allNodes[i].transform.GetChild(0).GetComponent<Renderer>().material.color = possibleColor;
                        }
                        else
                        {
                            allNodes[i].transform.GetChild(0).GetComponent<Renderer>().material.color = Color.clear;
                        }
                    }
                    else 
                        if (allNodes[i].init)
                        {
                            allNodes[i].transform.GetChild(0).GetComponent<Renderer>().material.color = possibleColor;
                        }
                        else
                        {
                            allNodes[i].transform.GetChild(0).GetComponent<Renderer>().material.color = Color.clear;
                        }
                        
                }
            }
            else if (!won)
            {
                if (path.Count > 0)
                {
                    path.Clear();
                }
                if(allNodes[i].obstacle)
                    allNodes[i].transform.GetChild(0).GetComponent<Renderer>().material.color = obstacleColor;
                else
                    allNodes[i].transform.GetChild(0).GetComponent<Renderer>().material.color = Color.clear;
            }
        }
    }
}

/*
 * Forwards clicks to Obstaculos with the LabyNode on its parent.
 */
using UnityEngine;

public class ObstacleNode : MonoBehaviour {

    void OnMouseDown()
    {
        Obstaculos.instance.Tapped(transform.parent.GetComponent<LabyNode>());
    }
}

/*
 * Moves the object every frame along a direction chosen once at start, with an optional downward
 * drift.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
    public Vector3 baseDir = Vector3.zero;
    public Vector3 axis = Vector3.forward;
    public float speed = 30;
    public bool gravity = false;

    private Vector3 dir;

	// Use this for initialization
	void Start ()
	{
	     // Random angles are normalized into a vector, masked per component by axis, then offset
	     // by baseDir; with the default axis only z survives, giving (0, 0, z ≥ 0).
	     dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f)).normalized;
        dir.Scale(axis);
	    dir += baseDir;
	}
	
	// Update is called once per frame
	void Update ()
	{
	    transform.Translate(dir * speed * Time.deltaTime);
	    if (gravity)
	    {
	     // Gravity is added as a fixed displacement per frame in local space, not as an
	     // accumulating velocity.
	     transform.Translate(Physics.gravity * Time.deltaTime);
	    }
	}
}

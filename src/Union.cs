/*
 * Draws and removes the segments between traced nodes. The first Union to wake becomes maker, and
 * its Unite clones prefab as a new segment.
 */
using UnityEngine;

public class Union : MonoBehaviour
{
	public static Union maker;
	
	public GameObject prefab;
	public Renderer renderer;
	
	void Awake()
	{
		if(maker == null)
		{
			maker = this;
		}
	}
	
	public Union Unite (Vector3 _pos1, Vector3 _pos2)
	{
		GameObject go = GameObject.Instantiate<GameObject>(prefab);
		Union u = go.GetComponent<Union>();
		go.transform.position = (_pos1 + _pos2) * 0.5f;
		go.transform.rotation = Quaternion.LookRotation(_pos1 - _pos2, Vector3.up);
		
		// Stretches along local z to the distance between the points, so prefab is treated as one
		// unit long on z.
		go.transform.localScale = new Vector3(1,1,Vector3.Distance(_pos1, _pos2));
		
		return u;
	}
	
	public void Dissipate(float _time)
	{
		mTime = _time;
		time = _time;
	}
	
	float mTime;
	/// <summary>
	/// Starting at -1 keeps Update idle until Dissipate sets a positive time.
	/// </summary>
	float time = -1;
	
	void Update ()
	{
		if(time > 0)
		{
			time -= Time.deltaTime;
			Color col = new Color(1,1,1, time / mTime);
			renderer.material.color = col;
			if(time <= 0)
			{
				Destroy(this.gameObject);
			}
		}
	}
}

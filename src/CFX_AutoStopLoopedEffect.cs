/*
 * Counts down effectDuration from each enable, then stops this object's ParticleSystem together
 * with its children and disables a CFX_Demo_RandomDirectionTranslate on the same object, if one
 * exists.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
	public float effectDuration = 2.5f;
	private float d;

	void OnEnable()
	{
		d = effectDuration;
	}

	void Update()
	{
		if (d > 0)
		{
			d -= Time.deltaTime;
			if (d <= 0)
			{
				GetComponent<ParticleSystem>().Stop(true);
				CFX_Demo_RandomDirectionTranslate script = gameObject.GetComponent<CFX_Demo_RandomDirectionTranslate>();
				if (script != null) script.enabled = false;
			}
		}	
	}
}

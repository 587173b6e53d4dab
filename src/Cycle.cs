/*
 * Runs a looping day/night cycle on a normalized hour in [0,1), which takes 50 seconds per loop
 * and freezes while CycleClock.gameOver is set. Two short windows, dawn (0–0.05) and dusk
 * (0.55–0.6), blend sun colour and intensity and cross-fade the night lights. In the same windows
 * the man/deer pair is swapped with the woman/wolf pair, and the effect prefabs are spawned once.
 * The static instance is set in Awake, and CycleClock reads it for isDay, dayProg, nightProg and
 * the character objects.
 */
using UnityEngine;



public class Cycle : MonoBehaviour {

	private const float startNight = 0.6f;
	public static Cycle instance;

	public float m_hour;
	public float hour {
		get { return m_hour; }
		set { m_hour = value; }
	}

	public Color morning;
	public Color day;
	public Color afternoon;
	public Color night;
	public Light spotNight;
	public Light spotLight;
	public Light areaNight;
	public GameObject man;
	public GameObject woman;
	public GameObject deer;
	public GameObject wolf;
	public GameObject effectWoman;
	public GameObject effectMan;

	public Light sun;
	float dayIntensity = 1.6f;
	float spotNightIntensity = 8.0f;
	float spotLightIntensity = 5.3f;
	float areaNightIntensity = 2.7f;

	float lastTransProg;
	float lastTransProgA;

	/// <summary>
	/// isDay turns false at 0.55, so the dusk window already counts as night for the clock UI.
	/// </summary>
	public bool isDay { get { return hour < 0.55f; } }
	/// <summary>
	/// Unclamped: at hour 0.8 this gives 1.33, so it is only meaningful while isDay.
	/// </summary>
	public float dayProg { get {return hour/startNight;} }
	/// <summary>
	/// Negative before 0.6, for example hour 0.3 gives -0.75, so it is only meaningful at night.
	/// </summary>
	public float nightProg { get { return (hour - startNight)/(1 - startNight);}}
	void Awake() {
		instance = this;
	}
	// Update is called once per frame
	void Update () {
		if(!CycleClock.gameOver)
		{
			hour += Time.deltaTime / 50;
			hour = hour % 1;
		}
		// Lerp clamps its t, so the sun's yaw sweeps -80 to 80 over the day and then holds at 80
		// all night.
		sun.transform.rotation = Quaternion.Euler (sun.transform.rotation.eulerAngles.x,  Mathf.Lerp(-80,80,hour/startNight) , sun.transform.rotation.eulerAngles.z);

		// InverseLerp clamps to [0,1], so each value lies strictly between 0 and 1 only inside its
		// window; the *2 variants cover narrower sub-ranges used for swap and spawn timing.
		float transProg = Mathf.InverseLerp (0.0f, 0.05f, hour);
		float transProgA = Mathf.InverseLerp (0.55f, startNight, hour);
		float transProg2 = Mathf.InverseLerp (0.0f, 0.02f, hour);
		float transProgA2 = Mathf.InverseLerp (0.58f, startNight, hour);
        if (transProg < 1 && transProg > 0)
        {
			// The first half of dawn goes night→morning and the second half goes morning→day; for
			// example, transProg 0.3 blends night to morning at 0.6.
			if(transProg < 0.5f)
			{
				sun.color = Color.Lerp(night, morning, transProg * 2);
			}
			else
			{
				sun.color = Color.Lerp(morning, day, (transProg-0.5f)*2);
			}
                sun.intensity = Mathf.Lerp(0,dayIntensity, transProg);
                areaNight.intensity = Mathf.Lerp(areaNightIntensity, 0, transProg);
                spotNight.intensity = Mathf.Lerp(spotNightIntensity, 0, transProg);
                spotLight.intensity = Mathf.Lerp(0, spotLightIntensity, transProg);
				// transProg2 > 0.5 means hour > 0.01; the check on current activity keeps the swap
				// to once per dawn.
				if(!CycleClock.gameOver && transProg2 > 0.5f)
				{
					if(woman.gameObject.activeSelf || !man.gameObject.activeSelf)
					{
						wolf.gameObject.SetActive(false);
						deer.gameObject.SetActive(true);
						woman.gameObject.SetActive(false);
						man.gameObject.SetActive(true);
					}
				}
				// Edge detection: this fires only on the frame where hour crosses 0.002, using
				// last frame's value.
				if(!CycleClock.gameOver && lastTransProg < 0.1f && transProg2 >= 0.1f)
				{
					Instantiate(instance.effectMan).SetActive(true);
					Instantiate(instance.effectWoman).SetActive(true);
				}
        }
        else if (transProgA < 1 && transProgA > 0)
			{
				if(transProgA < 0.5f)
				{
					sun.color = Color.Lerp(day, afternoon, transProgA * 2);
				}
				else
				{
					sun.color = Color.Lerp(afternoon, night, (transProgA-0.5f)*2);
				}
			sun.intensity = Mathf.Lerp(dayIntensity, 0, transProgA);
				areaNight.intensity = Mathf.Lerp(0, areaNightIntensity, transProgA);
				spotNight.intensity = Mathf.Lerp(0, spotNightIntensity, transProgA);
				spotLight.intensity = Mathf.Lerp(spotLightIntensity, 0, transProgA);
				if(!CycleClock.gameOver && transProgA2 > 0.5f)
				{
					if(man.gameObject.activeSelf || !woman.gameObject.activeSelf)
					{
						wolf.gameObject.SetActive(true);
						deer.gameObject.SetActive(false);
						woman.gameObject.SetActive(true);
						man.gameObject.SetActive(false);
					}
				}
				if(!CycleClock.gameOver && lastTransProgA < 0.1f && transProgA2 >= 0.1f)
				{
					Instantiate(instance.effectMan).SetActive(true);
					Instantiate(instance.effectWoman).SetActive(true);
				}
			}
			else if (hour < startNight && hour > 0)
			{
				sun.color = day;
				sun.intensity = dayIntensity;
				areaNight.intensity = 0;
				spotNight.intensity = 0;
				spotLight.intensity = spotLightIntensity;
			}
			else
			{
				sun.color = night;
				sun.intensity = 0;
				spotNight.intensity = spotNightIntensity;
				areaNight.intensity = areaNightIntensity;
				spotLight.intensity = 0;
			}
			// These are stored for next frame's crossing checks.
			lastTransProg = transProg2;
			lastTransProgA = transProgA2;
	}
}

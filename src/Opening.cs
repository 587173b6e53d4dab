/*
 * Plays an intro after the first mouse press: the OutRunes appear one by one, then the RuneBases
 * slide forward into place. Start hides the first five entries of each rune list and stores each
 * base's original position and its position pushed back by one unit on z, so every list needs at
 * least five entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class Opening : MonoBehaviour
{
	public GameObject CentralRune;
	public List<GameObject> OutRunes;
	public List<GameObject> RuneBases;
	public List<GameObject> RuneScore;
	public List<GameObject> RuneGames;

	public float OutRunesTime = 3;
	public float RuneBasesTime = 3;

	bool isInitiated;
	bool isOutRunes;
	bool isRuneBases;

	List<Vector3> originalPos;
	List<Vector3> hiddenPos;

	float lastTime;

	// Use this for initialization
	void Start () 
	{
		originalPos = new List<Vector3>();
		hiddenPos = new List<Vector3>();
		for(int i = 0; i < 5; i++)
		{
			OutRunes[i].SetActive(false);
			RuneScore[i].SetActive(false);
			RuneGames[i].SetActive(false);
			RuneBases[i].SetActive(false);

			originalPos.Add(RuneBases[i].transform.localPosition);
			RuneBases[i].transform.localPosition -= new Vector3(0f,0f,1);
			hiddenPos.Add(RuneBases[i].transform.localPosition);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!isInitiated && Input.GetMouseButton(0))
		{
			isInitiated = true;
			lastTime = Time.time;
			isOutRunes = true;
		}
		if(isInitiated)
		{
			if(isOutRunes)
			{
				// Reveals a new rune every OutRunesTime / 4 seconds; with the default of 3, runes
				// 0 to 4 appear at 0, 0.75, 1.5, 2.25 and 3 s, and the index is clamped to the
				// last rune.
				int index = (int)((Time.time - lastTime) / (OutRunesTime / 4f));
				index = Mathf.Min(index, OutRunes.Count - 1);
				OutRunes[index].SetActive(true);
				
				if(Time.time - lastTime >= OutRunesTime)
				{
					lastTime = Time.time;
					isOutRunes = false;
					isRuneBases = true;
				}
			}
			else if(isRuneBases)
			{
				for(int i = 0; i < 5; i++)
				{
					// Vector3.Lerp clamps prog to 0..1, so the bases stop exactly at their
					// original positions.
					float prog = (Time.time - lastTime) / RuneBasesTime;
					Debug.Log("For " + i + ": " + prog);
					RuneBases[i].SetActive(true);
					RuneBases[i].transform.localPosition = Vector3.Lerp(hiddenPos[i], originalPos[i], prog);
				}
				
				// Both flags end false while isInitiated stays true, so the sequence never
				// replays.
				if(Time.time - lastTime >= RuneBasesTime)
				{
					lastTime = Time.time;
					isOutRunes = false;
					isRuneBases = false;
				}
			}
		}
	}
}

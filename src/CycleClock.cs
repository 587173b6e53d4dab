/*
 * Drives the clock HUD and the ending sequence. Each frame it spins the dial, eases the sun, moon,
 * rune and border toward day or night colours (white after gameOver), and fills the puzzle icons
 * from five puzzle progress values. It also fills the two clock halves from Cycle's dayProg and
 * nightProg. When CheckEnd sees every puzzle at 1, it sets the static gameOver, which freezes
 * Cycle's own clock. That starts a 15-second camera countdown, then a 7-second fade that reveals
 * the credits and a pulsing replay button. Replay resets the statics before reloading scene 0.
 */
using UnityEngine;
using UnityEngine.UI;



public class CycleClock : MonoBehaviour {
	public Color dayColor;
	public Color nightColor;
	public Image moon;
	public Image sun;
	public float speed;
	public Transform[] tacitas;
	public Image clockDay;
	public Image clockNight;
	public Image clockBorder;
	public Image baseRune;
	public GameObject go_lastEffect;
	public GameObject go_hug;
	public Image[] puzzles;

	public Transform tacitaExtra;

	const float go_maxCameraTime = 15;
	float go_cameraTime = 0;

	public Transform go_finalPose;
	public Transform go_startPose;

	float go_fadetime = 0.0f;

	public CanvasGroup group;
	public Text[] credits;
	public Button replay;
	public static bool gameOver = false;

	float go_fademaxtime = 7;
	float go_hour;

	void Start()
	{
		Color hiddenNight = nightColor;
		hiddenNight.a = 0;
		Color hiddenDay = dayColor;
		hiddenDay.a = 0;
		// Colours snap here at start; Update then eases them every frame.
		moon.color = Cycle.instance.isDay ?  hiddenNight: nightColor;
		sun.color = !Cycle.instance.isDay ? hiddenDay : dayColor;
		clockDay.color = dayColor;
		clockNight.color = nightColor;
		clockBorder.color = Cycle.instance.isDay ? hiddenDay : dayColor;
		baseRune.color = Cycle.instance.isDay ? dayColor : nightColor;

		for (int i = 0; i < puzzles.Length; i++) 
		{
			puzzles [i].color = Cycle.instance.isDay ? dayColor : nightColor;
		}
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		transform.Rotate (0, 0, speed * Time.deltaTime);

		//FUTURO FINAL
		if(go_cameraTime > 0 )
		{
			// prog runs from 1 down to 0 over the countdown.
			float prog = (go_cameraTime/go_maxCameraTime);
			float prevTime = go_cameraTime;

			// Dial speed ramps from 0 at 14 s left up to 15 at 10 s left; at 12 s it is 7.5.
			speed = Mathf.Lerp(0, go_maxCameraTime, Mathf.InverseLerp(14, 10, go_cameraTime));
			// This drags the hour from its value at win time to 0.8 by the end of the countdown.
			Cycle.instance.hour = Mathf.Lerp(go_hour, 0.8f, (1-prog));

			go_cameraTime -= Time.deltaTime;

			// Comparing the previous and new time fires each timed event exactly once, on the
			// frame that crosses its threshold.
			if(prevTime > 12 && go_cameraTime <= 12)
			{
				Instantiate(Cycle.instance.effectMan).SetActive(true);
				Instantiate(Cycle.instance.effectWoman).SetActive(true);
			}
			if(prevTime > 11.5f && go_cameraTime <= 11.5f)
			{
				Cycle.instance.man.gameObject.SetActive(false);
				Cycle.instance.woman.gameObject.SetActive(false);
				Cycle.instance.deer.gameObject.SetActive(false);
				Cycle.instance.wolf.gameObject.SetActive(false);
			}
			//MULTIEFECTO IWAL
			if(prevTime > 7.5f && go_cameraTime <= 7.5f)
			{
				go_lastEffect.SetActive(true);
			}
			if(prevTime > 7 && go_cameraTime <= 7)
			{
				go_hug.SetActive(true);
			}
			// Hands off to the fade once the countdown runs out.
			if(go_cameraTime <= 0)
			{
				go_fadetime = go_fademaxtime;
			}

			// At prog 1 the camera sits at go_finalPose and then moves toward go_startPose as time
			// runs out.
			Camera.main.transform.position = Vector3.Lerp(go_startPose.position, go_finalPose.position, prog);
			Camera.main.transform.rotation = Quaternion.Lerp(go_startPose.rotation, go_finalPose.rotation, prog);
		}
		//FADEIN
		if(go_fadetime > 0)
		{
			go_fadetime -= Time.deltaTime;
			// Group alpha rises over the first 2 s of the fade (7→5), and the credits over the
			// next second (5→4); the loop needs at least three credits.
			group.alpha = Mathf.InverseLerp(go_fademaxtime, go_fademaxtime - 2 , go_fadetime);
			for(int i = 0; i < 3; i++)
			{
				credits[i].color = new Color(credits[i].color.r, credits[i].color.g, credits[i].color.b,Mathf.InverseLerp(go_fademaxtime - 2, go_fademaxtime -3, go_fadetime));
			}
			if(go_fadetime < 3)
			{
				group.interactable = true;
				group.blocksRaycasts = true;
			}
		}

		// Once interactable, the replay graphic keeps pulsing its alpha between 0 and 1 every
		// second for the rest of the scene.
		if(group.interactable && go_fadetime < 3)
		{
			replay.targetGraphic.color = new Color(replay.targetGraphic.color.r, replay.targetGraphic.color.g, replay.targetGraphic.color.b,Mathf.PingPong( Time.timeSinceLevelLoad, 1));
		}
		Color hiddenNight = nightColor;
		hiddenNight.a = 0;
		Color hiddenDay = dayColor;
		hiddenDay.a = 0;
		clockDay.color = dayColor;
		clockNight.color = nightColor;
		// Lerping by deltaTime*5 each frame gives exponential easing rather than a fixed-length
		// fade.
		moon.color = Color.Lerp(moon.color, gameOver ? Color.white : Cycle.instance.isDay ?  hiddenNight: nightColor, Time.deltaTime * 5);
		sun.color = Color.Lerp(sun.color, gameOver ? Color.white : !Cycle.instance.isDay ? hiddenDay : dayColor, Time.deltaTime * 5);
		baseRune.color = Color.Lerp(baseRune.color, gameOver ? Color.white : Cycle.instance.isDay ? dayColor : nightColor, Time.deltaTime * 5);
		clockBorder.color = Color.Lerp(clockBorder.color, gameOver ? Color.white : Cycle.instance.isDay ? dayColor : nightColor, Time.deltaTime * 5);
		tacitaExtra.RotateAround(transform.position, Vector3.up, -speed * Time.deltaTime);
		// tacitas is indexed in step with puzzles, and the switch maps indices 0–4 to specific
		// puzzles; any further index keeps prog 0.
		for (int i = 0; i < puzzles.Length; i++) 
		{
			tacitas [i].RotateAround (transform.position, Vector3.up, -speed * Time.deltaTime);
			puzzles [i].color = Color.white;
			float prog = 0;
			switch(i)
			{
			case 0:
				prog = Hamilton.instance.prog;
				break;
			case 1:
				prog = SimonDice.instance.prog;
		
				break;
			case 2:
				prog = LabyBolitas.prog;
				break;	
			case 3:
				prog = Obstaculos.instance.prog;
				break;
			case 4:
				prog = Missing.instance.prog;
				break;
				
			}
			puzzles [i].fillAmount = Mathf.Lerp (puzzles [i].fillAmount, prog, Time.deltaTime * 5);
		}
		// Flipping the fill direction makes the two halves trade space around the dial.
		clockDay.fillClockwise = !Cycle.instance.isDay;
		clockNight.fillClockwise = Cycle.instance.isDay;

		// At hour 0.3, isDay holds and dayProg is 0.5, so each half fills 0.5.
		clockDay.fillAmount = gameOver ? 0 : Cycle.instance.isDay ? (1f - Cycle.instance.dayProg) : Cycle.instance.nightProg;
		clockNight.fillAmount = gameOver ? 0 : !Cycle.instance.isDay ? (1f - Cycle.instance.nightProg) : Cycle.instance.dayProg;

		CheckEnd ();
	}

	/// <summary>
	/// Statics outlive the scene load, so they are cleared here by hand.
	/// </summary>
	public void Replay()
	{
		gameObject.SetActive(false);
		Application.LoadLevel(0);
		LabyBolitas.won = false;
		gameOver = false;
	}
	/// <summary>
	/// force ends the game even with puzzles unsolved; the early return makes the win trigger only
	/// once.
	/// </summary>
	void CheckEnd(bool force = false)
	{
		if(gameOver){return;}

		bool win = true;
		win = win && Hamilton.instance.prog >= 1;
		win = win && SimonDice.instance.prog >= 1;
		win = win && Obstaculos.instance.prog >= 1;
		win = win && Missing.instance.prog >= 1;
		win = win && LabyBolitas.prog >= 1;
		if(force)
		{
			win = true;
		}
		if(win)
		{
			// go_hour is saved as the starting point for the hour blend during the ending.
			go_hour = Cycle.instance.hour;
			gameOver = win;
			go_cameraTime = go_maxCameraTime;
		}
	}
}

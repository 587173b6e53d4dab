/*
 * Plays the levels that the host builds and checks the scripts' state after scripted clicks,
 * drags, keys and waits, with one test per job. Load clears the statics that a finished game
 * leaves set before it starts a level, and Until runs frames until a condition holds. The circuit
 * and order strings are click sequences that other tests reuse, here and in Rules. Assertions read
 * script fields and the state kept by the stub engine, such as material colours, render passes,
 * sorting layers and whether an object is active in the hierarchy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep state in statics and the engine keeps one level: no parallel runs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One short test a job of shared/JOBS.md, each through the levels that example/ builds, played as
/// the host hands on a player's presses, drags and keys.
/// </summary>
public class Jobs
{
	/// <summary>
	/// Fifteen names make fourteen edges that start and end at L0. EdgeTracing expects exactly 14
	/// segments under the lobo object once it is clicked through.
	/// </summary>
	internal const string LoboCircuit = "L0 L1 L4 L5 L7 L4 L3 L1 L2 L5 L8 L7 L6 L3 L0";
	/// <summary>
	/// Twenty-two names make 21 edges that close at C0. The steps of 1, 2 and 3 around C0 to C6
	/// join each of the 21 pairs of the seven nodes exactly once.
	/// </summary>
	internal const string CiervoCircuit = "C0 C1 C2 C3 C4 C5 C6 C0 C2 C4 C6 C1 C3 C5 C0 C3 C6 C2 C5 C1 C4 C0";
	internal const string SimonOrder = "S5 S1 S6 S2 S1 S7 S2 S4";
	internal const string ObstacleWay = "O0h O1h O2h O3h O4h O5h O6h O7h";

	internal static void Load(int level)
	{
		// These statics outlive a test, so a game that ended or quit in an earlier test would
		// otherwise carry over into this one.
		CycleClock.gameOver = LabyBolitas.won = Application.quitting = false;
		Host.Start(level);
		Host.Wait(Host.Step);
	}

	internal static void Clicks(string names)
	{
		foreach (string name in names.Split(' '))
			Host.Click(name);
	}

	internal static void Until(Func<bool> done)
	{
		// The cap of 5000 frames turns a condition that is never met into a failed assertion
		// instead of a hang.
		for (int i = 0; i < 5000 && !done(); i++)
			Engine.Frame(Host.Step);
		Assert.True(done());
	}

	internal static void UntilNight()
	{
		Until(() => !Cycle.instance.isDay);
	}

	internal static Color Colour(string name)
	{
		return Host.Find(name).GetComponent<Renderer>().material.color;
	}

	internal static int Count(string name)
	{
		// A stub object that is destroyed, inactive, under an inactive parent or marked prefab is
		// not active in the hierarchy, so none of these is counted.
		return Engine.objects.Count(o => o.name == name && o.activeInHierarchy);
	}

	[Fact]
	public void DayAndNight()
	{
		Load(0);
		Host.Wait(1);
		// 1.02 seconds of hours is spread over 50, giving about 0.0204 after the one-second wait.
		Assert.Equal(1.02f / 50, Cycle.instance.hour, 3);
		// For that hour, hour / 0.6 is about 0.034 and the lerp is about -74.56, so the expected
		// yaw is about 285.44 once 360 is added.
		Assert.Equal(Mathf.Lerp(-80, 80, Cycle.instance.hour / 0.6f) + 360, Cycle.instance.sun.transform.eulerAngles.y, 2);
		Assert.True(Host.Find("Man") != null && Host.Find("Deer") != null && Host.Find("Woman") == null);
		Assert.Equal(1, Count("EffectMan"));
		UntilNight();
		Host.Wait(2.5f);
		Assert.True(Host.Find("Woman") != null && Host.Find("Wolf") != null && Host.Find("Man") == null);
		Assert.Equal(0, Cycle.instance.sun.intensity);
		Assert.Equal(8, Cycle.instance.spotNight.intensity);
		Assert.Equal(2, Count("EffectWoman"));
		Until(() => Cycle.instance.hour < 0.1f);
		Host.Wait(1);
		Assert.True(Host.Find("Man") != null && Host.Find("Woman") == null);
	}

	[Fact]
	public void Clock()
	{
		Load(0);
		CycleClock clock = Host.Find("Clock").GetComponent<CycleClock>();
		Vector3 tacita = clock.tacitas[0].position;
		Clicks("L0 L1 L4");
		Host.Wait(1);
		Assert.Equal(Hamilton.instance.prog, clock.puzzles[0].fillAmount, 2);
		Assert.Equal(1 - Cycle.instance.dayProg, clock.clockDay.fillAmount, 3);
		Assert.Equal(0, clock.moon.color.a, 2);
		Assert.NotEqual(tacita, clock.tacitas[0].position);
		UntilNight();
		Host.Wait(3);
		Assert.Equal(1 - Cycle.instance.nightProg, clock.clockNight.fillAmount, 3);
		Assert.Equal(clock.nightColor.b, clock.moon.color.b, 2);
		Assert.Equal(1, clock.moon.color.a, 2);
	}

	[Fact]
	public void EndingAndReplay()
	{
		Load(0);
		// Solves every daytime job in one run, and the night circuit and the red ball below finish
		// the game.
		Clicks(LoboCircuit + " " + SimonOrder + " " + ObstacleWay + " K5 K8 K10");
		Host.Drag("BlueBall", 3, -5, 4, -5);
		UntilNight();
		Clicks(CiervoCircuit);
		Host.Drag("RedBall", 3, -4, 4, -4);
		Assert.True(CycleClock.gameOver);
		Host.Wait(8.5f);
		Assert.True(Host.Find("Hug") != null && Host.Find("LastEffect") != null && Host.Find("Woman") == null);
		Host.Wait(6.5f);
		Assert.Equal(0.8f, Cycle.instance.hour, 2);
		// The first Replay lands during the ending and must leave the game over. Only the one
		// after the further wait resets it.
		Host.Click("Replay");
		Assert.True(CycleClock.gameOver);
		Host.Wait(5);
		Assert.Equal(1, Host.Find("Ending").GetComponent<CanvasGroup>().alpha);
		Assert.Equal(1, Host.Find("Credit2").GetComponent<Text>().color.a);
		Host.Click("Replay");
		Assert.False(CycleClock.gameOver || LabyBolitas.won);
		Assert.Equal(0, Host.Find("Ending").GetComponent<CanvasGroup>().alpha);
	}

	[Fact]
	public void Quit()
	{
		Load(0);
		Host.Key("Escape");
		Assert.True(Application.quitting);
	}

	[Fact]
	public void EdgeTracing()
	{
		Load(0);
		Clicks("L0 L1 L4");
		Assert.Equal(Host.Find("L4").transform.position, Host.Find("Cursor").transform.position);
		// "L0 L1 L4 " is nine characters long, so the circuit carries on from L5 after the three
		// clicks already made.
		Clicks(LoboCircuit.Substring(9));
		Assert.Equal(0.5f, Hamilton.instance.prog);
		Assert.Equal(14, Engine.objects.Count(o => o.name == "Segment" && o.transform.parent == Hamilton.instance.loboGO.transform));
		Assert.Null(Host.Find("Cursor"));
		UntilNight();
		Clicks(CiervoCircuit);
		Assert.Equal(1, Hamilton.instance.prog);
	}

	[Fact]
	public void Simon()
	{
		Load(0);
		// Waits for the evening display, whose first lit key is S5, the first of SimonOrder.
		Until(() => Cycle.instance.hour >= 0.625f);
		Host.Wait(0.1f);
		Assert.True(Colour("S5").a > 0.5f && Colour("S1").a == 0);
		Until(() => Cycle.instance.hour < 0.1f);
		Clicks(SimonOrder);
		Assert.Equal(1, SimonDice.instance.prog);
		Assert.Equal(Color.white, Colour("S0"));
	}

	[Fact]
	public void TwoBalls()
	{
		Load(0);
		Host.Drag("BlueBall", 3, -5, 4, -5);
		Assert.Equal(0.5f, LabyBolitas.prog);
		Assert.Equal(Color.white, Colour("BlueBallArt"));
		Assert.Equal(LabyBolitas.redbb.grey, Colour("RedBallArt"));
		Host.Drag("RedBall", 3, -4);
		Assert.Equal(Host.Find("M3").transform.position, Host.Find("RedBall").transform.position);
		UntilNight();
		Host.Drag("RedBall", 3, -4, 4, -4);
		Assert.True(LabyBolitas.won);
		Assert.Equal(1, LabyBolitas.prog);
	}

	[Fact]
	public void Obstacles()
	{
		Load(0);
		Host.Click("O0h");
		Assert.Equal(Color.white, Colour("O1h"));
		Assert.Equal(Color.white, Colour("O9h"));
		Assert.Equal(Color.clear, Colour("O5h"));
		// "O0h " is four characters long, so the way carries on from O1h after the first click.
		Clicks(ObstacleWay.Substring(4));
		Assert.Equal(1, Obstaculos.instance.prog);
	}

	[Fact]
	public void MissingSymbols()
	{
		Load(0);
		Until(() => Cycle.instance.hour >= 0.625f);
		HashSet<string> shown = new HashSet<string>();
		Renderer show = Missing.instance.nightShow;
		// Samples the night display for 300 frames. Frames that show no texture add null, which is
		// filtered out, and the expected list leaves out Sprite5 and Sprite8.
		for (int i = 0; i < 300; i++, Engine.Frame(Host.Step))
			shown.Add(show.material.mainTexture?.name);
		Assert.Equal(new[] { "Sprite0", "Sprite1", "Sprite2", "Sprite3", "Sprite4", "Sprite6", "Sprite7", "Sprite9" }, shown.Where(s => s != null).OrderBy(s => s));
		Until(() => Cycle.instance.hour < 0.1f);
		Clicks("K5 K8 K10");
		Assert.Equal(1, Missing.instance.prog);
		Assert.Equal(3, Missing.instance.resl.Count(r => r.activeSelf));
	}

	[Fact]
	public void Segments()
	{
		Load(0);
		// From the origin to (3, 0, 4) the midpoint is (1.5, 0, 2) and the length, carried in the
		// z scale, is 3-4-5, so 5.
		Union segment = Union.maker.Unite(Vector3.zero, new Vector3(3, 0, 4));
		Assert.Equal(new Vector3(1.5f, 0, 2), segment.transform.position);
		Assert.Equal(5, segment.transform.localScale.z, 4);
		segment.Dissipate(0.5f);
		Host.Wait(0.26f);
		Assert.Equal(0.5f, segment.renderer.material.color.a, 1);
		Host.Wait(0.26f);
		// After 0.52 seconds the half-second fade has ended and the segment is destroyed, and the
		// stub's == operator makes a destroyed object equal null.
		Assert.True(segment == null);
	}

	[Fact]
	public void Opening()
	{
		Load(0);
		// A click on nothing.
		Host.Click(null);
		Host.Wait(1);
		Assert.True(Host.Find("OutRune1") != null && Host.Find("OutRune2") == null && Host.Find("RuneBase0") == null);
		Host.Wait(5.5f);
		for (int i = 0; i < 5; i++)
			Assert.Equal(new Vector3(i - 2, 0, 2), Host.Find("RuneBase" + i).transform.localPosition);
	}

	[Fact]
	public void Effects()
	{
		Load(0);
		Host.Wait(0.2f);
		GameObject effect = Host.Find("EffectMan");
		Vector3 start = effect.transform.position;
		Host.Wait(0.2f);
		Vector3 way = effect.transform.position - start;
		float yaw = effect.transform.eulerAngles.y;
		// The yaw is moved into -180 to 180 so that it can be compared with the heading of the
		// movement, atan2(x, z) in degrees.
		Assert.Equal(yaw > 180 ? yaw - 360 : yaw, Math.Atan2(way.x, way.z) * 180 / Math.PI, 1);
		Host.Wait(2.5f);
		Assert.False(effect.GetComponent<ParticleSystem>().isPlaying);
		Assert.False(effect.GetComponent<CFX_Demo_RandomDirectionTranslate>().enabled);
		Vector3 stopped = effect.transform.position;
		Host.Wait(0.2f);
		Assert.Equal(stopped, effect.transform.position);
	}

	[Fact]
	public void ImageEffects()
	{
		Load(0);
		Camera camera = Camera.main;
		Assert.Equal("SepiaTone Twirl Vortex", string.Join(" ", camera.lastRender.passes.Select(m => m.name)));
		Assert.Equal(50f, camera.lastRender.passes[1].values["_Angle"]);
		Assert.Equal(0.4f, ((Vector4)camera.lastRender.passes[2].values["_CenterRadius"]).z);
		camera.GetComponent<TwirlEffect>().enabled = false;
		// One step is enough for the camera to drop the disabled twirl's pass from the chain.
		Host.Wait(Host.Step);
		Assert.Equal("SepiaTone Vortex", string.Join(" ", camera.lastRender.passes.Select(m => m.name)));
	}

	[Fact]
	public void SortingLayer()
	{
		Load(0);
		Renderer man = Host.Find("Man").GetComponent<Renderer>();
		man.sortingLayerName = "Default";
		Host.Wait(Host.Step);
		// Setting the layer back to Default by hand does not last: after one step the script has
		// restored Characters and order 2.
		Assert.Equal("Characters", man.sortingLayerName);
		Assert.Equal(2, man.sortingOrder);
	}

	[Fact]
	public void RhythmPrompts()
	{
		Load(1);
		LoveMachine machine = Host.Find("LoveMachine").GetComponent<LoveMachine>();
		// The score is a private field, read by reflection.
		FieldInfo score = typeof(LoveMachine).GetField("QTECurrentScore", BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.Equal(LoveMachine.MachineState.Activated, machine.State);
		Until(() => Host.Find("Prompt") != null);
		LoveButton first = Host.Find("Prompt").GetComponent<LoveButton>();
		Host.Wait(0.4f);
		LoveButton second = Engine.objects.Last(o => o.name == "Prompt").GetComponent<LoveButton>();
		// Stops at the last frame whose next step reaches MinTime, and then presses the key.
		Until(() => Time.time + Host.Step >= first.MinTime);
		Host.Key(first.ButtonName);
		Assert.True(first == null);
		Assert.Equal(1, score.GetValue(machine));
		Until(() => Time.time >= second.MinTime);
		Assert.True(second != null);
		Host.Key(second.ButtonName);
		Assert.Equal(2, score.GetValue(machine));
		LoveButton third = Host.Find("Prompt").GetComponent<LoveButton>();
		Until(() => Time.time >= third.MinTime);
		// Presses a wrong key on purpose. With Button 3, (3 + 1) % 4 gives name 0. The prompt is
		// removed and the score drops back to 0.
		Host.Key(LoveButton.ButtonNames[(third.Button + 1) % 4]);
		Assert.True(third == null);
		Assert.Equal(0, score.GetValue(machine));
		LoveButton fourth = Host.Find("Prompt").GetComponent<LoveButton>();
		// A prompt that is left unanswered goes away without scoring.
		Until(() => fourth == null);
		Assert.Equal(0, score.GetValue(machine));
	}

	[Fact]
	public void TurningCamera()
	{
		Load(1);
		Transform camera = Host.Find("Camera").transform;
		Vector3 before = camera.position;
		Host.Wait(1);
		Assert.Equal(30, Vector3.Angle(new Vector3(before.x, 0, before.z), new Vector3(camera.position.x, 0, camera.position.z)), 1);
		CFX_Demo_RotateCamera.rotating = false;
		before = camera.position;
		Host.Wait(1);
		// The static is switched back on before the assertion, because statics outlive a test and
		// a failure must not leave the camera still for later ones.
		CFX_Demo_RotateCamera.rotating = true;
		Assert.Equal(before, camera.position);
	}

	[Fact]
	public void NodeRings()
	{
		Load(1);
		Transform rings = Host.Find("Rings").transform;
		// Five rings of 13, 25, 38, 50 and 63 nodes, 189 children in all.
		Assert.Equal(13 + 25 + 38 + 50 + 63, rings.childCount);
		for (int i = 0; i < rings.childCount; i++)
		{
			LabyNode node = rings.GetChild(i).GetComponent<LabyNode>();
			Assert.Equal(2, node.connected.Count);
			// Each node has exactly two neighbours and each link is mutual, so every ring closes
			// on itself.
			Assert.All(node.connected, next => Assert.Contains(node, next.connected));
		}
	}

	[Fact]
	public void DragAlongEdges()
	{
		Load(0);
		LabyNode m0 = Host.Find("M0").GetComponent<LabyNode>();
		// A point off the M0 edge is projected onto it, (2.5, 0, -5.2) becoming (2.5, 0, -5), and
		// no node is reached yet.
		LabyNode.InputResult half = LabyNode.NextPosTo(m0, new Vector3(2.5f, 0, -5.2f), m0.transform.position);
		Assert.Equal(new Vector3(2.5f, 0, -5), half.newpos);
		Assert.Null(half.node);
		// A point past M1 is clamped at M1's position, (3, 0, -5), and M1 is returned as the node
		// reached.
		LabyNode.InputResult past = LabyNode.NextPosTo(m0, new Vector3(3.4f, 0, -5), half.newpos);
		Assert.Equal(new Vector3(3, 0, -5), past.newpos);
		Assert.Equal("M1", past.node.gameObject.name);
		Load(1);
		LabyNode ring = Host.Find("1_5").GetComponent<LabyNode>();
		Vector3 middle = Vector3.Lerp(ring.transform.position, ring.connected[0].transform.position, 0.5f);
		// A point already at the middle of a ring edge must stay put, within 1e-4.
		Assert.True(Vector3.Distance(middle, LabyNode.NextPosTo(ring, middle, ring.transform.position).newpos) < 1e-4f);
	}
}

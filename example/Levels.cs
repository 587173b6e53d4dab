/*
 * Builds both levels in code and wires every field their scripts read. Level 0 gets a top-down
 * camera, the day cycle, the clock and ending, and each puzzle with its nodes, keys and art; level
 * 1 gets the machine, player, camera and rings. Obj makes each object, Art and Img add a renderer
 * or image to it, and Graph and Ball build linked node sets. The builders run inside Engine.Load
 * while Wake is held back, so every field set here is in place before any component gets Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The two levels, built in code as their scenes would hold them. Art is blank: plain materials
/// and textures with names. Level 0 is the game, level 1 the rest.
/// </summary>
public static class Levels
{
	/// <summary>
	/// The lobo graph (14 edges) and the ciervo graph (21 edges, every pair of 7 nodes).
	/// </summary>
	const string loboEdges = "0-1 1-2 3-4 4-5 6-7 7-8 0-3 3-6 1-4 4-7 2-5 5-8 1-3 5-7";
	const string ciervoEdges = "0-1 0-2 0-3 0-4 0-5 0-6 1-2 1-3 1-4 1-5 1-6 2-3 2-4 2-5 2-6 3-4 3-5 3-6 4-5 4-6 5-6";

	public static void Game()
	{
		GameObject camera = Obj("MainCamera", 0, 0);
		camera.tag = "MainCamera";
		// Ten units up and turned 90 degrees about x; StartPose below copies this pose, so these
		// two lines must come first.
		camera.transform.position = new Vector3(0, 10, 0);
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);
		camera.AddComponent<Camera>();
		// Engine.Render passes the frame through the camera's behaviours in the order they were
		// added, so sepia runs first, then twirl, then vortex; each base class makes its material
		// from the shader given here.
		camera.AddComponent<SepiaToneEffect>().shader = new Shader { name = "SepiaTone" };
		camera.AddComponent<TwirlEffect>().shader = new Shader { name = "Twirl" };
		camera.AddComponent<VortexEffect>().shader = new Shader { name = "Vortex" };

		Union maker = Obj("Unions", 0, 0).AddComponent<Union>();
		GameObject segment = Obj("Segment", 0, 0);
		segment.prefab = true;
		maker.prefab = segment;
		// The template carries its own Union and a renderer, the renderer wired into that Union.
		segment.AddComponent<Union>().renderer = segment.AddComponent<Renderer>();

		Cycle cycle = Obj("Cycle", 0, 0).AddComponent<Cycle>();
		cycle.morning = new Color(1, 0.6f, 0.4f);
		cycle.day = new Color(1, 1, 0.9f);
		cycle.afternoon = new Color(1, 0.5f, 0.3f);
		cycle.night = new Color(0.2f, 0.2f, 0.5f);
		cycle.sun = Obj("Sun", 0, 0, cycle.gameObject).AddComponent<Light>();
		cycle.sun.transform.rotation = Quaternion.Euler(50, -80, 0);
		cycle.spotNight = Obj("SpotNight", -1, 1, cycle.gameObject).AddComponent<Light>();
		cycle.spotLight = Obj("SpotLight", 1, 1, cycle.gameObject).AddComponent<Light>();
		cycle.areaNight = Obj("AreaNight", 0, 1, cycle.gameObject).AddComponent<Light>();
		// Man and Deer start active, Woman and Wolf inactive; each pair shares a place, x -1 for
		// the first and x 1 for the second.
		cycle.man = Art("Man", -1, 0, cycle.gameObject).gameObject;
		cycle.woman = Art("Woman", -1, 0, cycle.gameObject, false).gameObject;
		cycle.deer = Art("Deer", 1, 0, cycle.gameObject).gameObject;
		cycle.wolf = Art("Wolf", 1, 0, cycle.gameObject, false).gameObject;
		cycle.effectMan = Effect("EffectMan", -1, 0);
		cycle.effectWoman = Effect("EffectWoman", 1, 0);
		// Both effects are marked prefab, like Segment; they are made by Effect, which takes no
		// parent, so they sit at the root.
		cycle.effectMan.prefab = cycle.effectWoman.prefab = true;
		SetRendererLayer layer = cycle.man.AddComponent<SetRendererLayer>();
		// The layer script is given the man's own renderer, to be put in Characters at order 2.
		layer.rend = cycle.man.GetComponent<Renderer>();
		layer.layer = "Characters";
		layer.order = 2;

		CycleClock clock = Obj("Clock", -8, -4).AddComponent<CycleClock>();
		clock.dayColor = new Color(1, 0.8f, 0.3f);
		clock.nightColor = new Color(0.3f, 0.4f, 1);
		clock.speed = 10;
		clock.moon = Img("Moon", clock.gameObject);
		clock.sun = Img("ClockSun", clock.gameObject);
		clock.clockDay = Img("ClockDay", clock.gameObject);
		clock.clockNight = Img("ClockNight", clock.gameObject);
		clock.clockBorder = Img("ClockBorder", clock.gameObject);
		clock.baseRune = Img("BaseRune", clock.gameObject);
		clock.puzzles = new Image[5];
		clock.tacitas = new Transform[5];
		for (int i = 0; i < 5; i++)
		{
			clock.puzzles[i] = Img("Puzzle" + i, clock.gameObject);
			// Five cups on a circle of radius 2 about the clock's place, 1.25 radians apart, so
			// five steps come to 6.25, just under one turn; i = 1 gives about (-7.37, -2.10). With
			// no parent these are world places.
			clock.tacitas[i] = Art("Tacita" + i, -8 + 2 * Mathf.Cos(i * 1.25f), -4 + 2 * Mathf.Sin(i * 1.25f), null).transform;
		}
		clock.tacitaExtra = Art("TacitaExtra", -8, -1, null).transform;
		clock.go_lastEffect = Effect("LastEffect", 0, 0);
		// Effect has no active argument, so this one is switched off after it is made.
		clock.go_lastEffect.SetActive(false);
		clock.go_hug = Art("Hug", 0, 0, null, false).gameObject;
		clock.go_startPose = Obj("StartPose", 0, 0).transform;
		clock.go_startPose.position = camera.transform.position;
		clock.go_startPose.rotation = camera.transform.rotation;
		clock.go_finalPose = Obj("FinalPose", 0, -6).transform;
		// The place given to Obj is overwritten here to lift the pose six units.
		clock.go_finalPose.position = new Vector3(0, 6, -6);
		clock.go_finalPose.rotation = Quaternion.Euler(45, 0, 0);
		clock.group = Obj("Ending", 0, 0).AddComponent<CanvasGroup>();
		clock.group.alpha = 0;
		// The ending starts hidden: fully transparent, not interactable and not blocking raycasts,
		// with each credit's text clear.
		clock.group.interactable = clock.group.blocksRaycasts = false;
		clock.credits = new Text[3];
		for (int i = 0; i < 3; i++)
		{
			// Credits stack at local z 2, 1 and 0 under Ending.
			clock.credits[i] = Obj("Credit" + i, 0, 2 - i, clock.group.gameObject).AddComponent<Text>();
			clock.credits[i].color = Color.clear;
		}
		clock.replay = Obj("Replay", 0, -2, clock.group.gameObject).AddComponent<Button>();
		clock.replay.targetGraphic = clock.replay.gameObject.AddComponent<Image>();
		// The button's click calls the clock's Replay directly.
		clock.replay.onClick = clock.Replay;

		Hamilton hamilton = Obj("Hamilton", 0, 0).AddComponent<Hamilton>();
		hamilton.loboGO = Obj("Lobo", 0, 0);
		hamilton.ciervoGO = Obj("Ciervo", 0, 0);
		Vector3[] grid = new Vector3[9];
		Vector3[] ring = new Vector3[7];
		for (int i = 0; i < 9; i++)
			grid[i] = new Vector3(-9 + i % 3, 0, 6 - i / 3);
		for (int i = 0; i < 7; i++)
			ring[i] = new Vector3(-8 + 1.5f * Mathf.Cos(i * 0.9f), 0, 5 + 1.5f * Mathf.Sin(i * 0.9f));
		// With the grid layout, 1-3 and 5-7 are the two diagonals (node 1 is column 1 row 0, node
		// 3 column 0 row 1); the other twelve edges join grid neighbours.
		hamilton.lobo = Graph("L", grid, loboEdges, hamilton.loboGO);
		hamilton.ciervo = Graph("C", ring, ciervoEdges, hamilton.ciervoGO);
		foreach (LabyNode node in hamilton.ciervo)
			node.gameObject.AddComponent<HamiltonTap>().isLobo = false;
		foreach (LabyNode node in hamilton.lobo)
			node.gameObject.AddComponent<HamiltonTap>();
		hamilton.cursor = Art("Cursor", 0, 0, null).gameObject;

		SimonDice simon = Obj("Simon", 0, -8).AddComponent<SimonDice>();
		simon.baseColor = new Color(0.4f, 1, 0.6f);
		simon.teclas = new SimonTecla[8];
		for (int i = 0; i < 8; i++)
		{
			// Keys S0 to S7 sit at local x -4 to 3 under Simon; each index matches its array slot,
			// and its renderer is on the same object.
			simon.teclas[i] = Obj("S" + i, i - 4, 0, simon.gameObject).AddComponent<SimonTecla>();
			simon.teclas[i].index = i;
			simon.teclas[i].graphic = simon.teclas[i].gameObject.AddComponent<Renderer>();
		}

		GameObject maze = Obj("Maze", 0, 0);
		Vector3[] cells = new Vector3[6];
		for (int i = 0; i < 6; i++)
			cells[i] = new Vector3(2 + i % 3, 0, -5 + i / 3);
		List<LabyNode> mazeNodes = Graph("M", cells, "0-1 1-2 3-4 4-5 0-3 1-4 2-5", maze);
		// Blue runs from node 0 to node 2 along the first row, red from node 3 to node 5 along the
		// second; each ball is then given the other.
		LabyBolitas blue = Ball("BlueBall", mazeNodes[0], mazeNodes[2], false, maze);
		LabyBolitas red = Ball("RedBall", mazeNodes[3], mazeNodes[5], true, maze);
		blue.other = red;
		red.other = blue;

		Obstaculos obstaculos = Obj("Obstaculos", 0, 0).AddComponent<Obstaculos>();
		Vector3[] round = new Vector3[10];
		for (int i = 0; i < 10; i++)
			round[i] = new Vector3(8 + 2 * Mathf.Cos(i * 0.628f), 0, 5 + 2 * Mathf.Sin(i * 0.628f));
		obstaculos.allNodes = Graph("O", round, "0-1 1-2 2-3 3-4 4-5 5-6 6-7 7-8 8-9 9-0", obstaculos.gameObject);
		foreach (LabyNode node in obstaculos.allNodes)
		{
			string id = node.gameObject.name;
			// Every ring node gets a child named after it plus h carrying an ObstacleNode; O8 and
			// O9 are marked obstacles, and O0 and O7, marked init, also get an inactive child
			// named plus i.
			Art(id + "h", 0, 0, node.gameObject).gameObject.AddComponent<ObstacleNode>();
			node.obstacle = id == "O8" || id == "O9";
			node.init = id == "O0" || id == "O7";
			if (node.init)
				Art(id + "i", 0, 0, node.gameObject, false);
		}

		Missing missing = Obj("Missing", 0, -10).AddComponent<Missing>();
		missing.baseColor = new Color(1, 0.9f, 0.5f);
		missing.nightShow = Art("NightShow", 0, -2, missing.gameObject);
		missing.baseDia = Art("BaseDia", -3, -2, missing.gameObject).gameObject;
		missing.baseNoche = Art("BaseNoche", 3, -2, missing.gameObject).gameObject;
		missing.sprites = new Texture2D[11];
		missing.teclas = new MissingTecla[11];
		missing.symbols = new Renderer[11];
		for (int i = 0; i < 11; i++)
		{
			missing.sprites[i] = new Texture2D(1, 1) { name = "Sprite" + i };
			// Keys K0 to K10 sit at local x -5 to 5; sprite, symbol and key at index i belong
			// together, the symbol showing its sprite and the key holding that symbol as its
			// graphic.
			missing.symbols[i] = Art("K" + i, i - 5, 0, missing.gameObject);
			missing.symbols[i].material.mainTexture = missing.sprites[i];
			missing.teclas[i] = missing.symbols[i].gameObject.AddComponent<MissingTecla>();
			missing.teclas[i].index = i;
			missing.teclas[i].graphic = missing.symbols[i];
		}
		missing.resl = new GameObject[3];
		for (int i = 0; i < 3; i++)
			missing.resl[i] = Art("Result" + i, i - 1, 1, missing.gameObject).gameObject;

		Opening opening = Obj("Opening", 0, 8).AddComponent<Opening>();
		opening.CentralRune = Art("CentralRune", 0, 0, opening.gameObject).gameObject;
		for (int i = 0; i < 5; i++)
		{
			// Each i adds one object to each of the four lists, in columns at local x -2 to 2 and
			// rows at z 1 to 4 under Opening.
			opening.OutRunes.Add(Art("OutRune" + i, i - 2, 1, opening.gameObject).gameObject);
			opening.RuneBases.Add(Art("RuneBase" + i, i - 2, 2, opening.gameObject).gameObject);
			opening.RuneScore.Add(Art("RuneScore" + i, i - 2, 3, opening.gameObject).gameObject);
			opening.RuneGames.Add(Art("RuneGame" + i, i - 2, 4, opening.gameObject).gameObject);
		}
	}

	public static void Rest()
	{
		LoveMachine machine = Obj("LoveMachine", 0, 0).AddComponent<LoveMachine>();
		machine.LoveButtonsFinish = Obj("Finish", 0, 0, machine.gameObject).transform;
		// Obj places Finish at the parent's origin; this moves it one unit up.
		machine.LoveButtonsFinish.position = new Vector3(0, 1, 0);
		// The prompt is a root template with a LoveButton, marked prefab.
		machine.LoveButtonPrefab = Art("Prompt", 0, 0, null).gameObject;
		machine.LoveButtonPrefab.AddComponent<LoveButton>();
		machine.LoveButtonPrefab.prefab = true;
		Obj("Player", 0.5f, 0).tag = "Player";

		GameObject camera = Obj("Camera", 0, -6);
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 3, -6);
		camera.AddComponent<Camera>();
		// This camera gets no rotation; its rotate script is given the machine as the centre.
		camera.AddComponent<CFX_Demo_RotateCamera>().rotationCenter = machine.transform;

		Obj("Rings", 0, 6).AddComponent<NewBehaviourScript>().doit = true;
	}

	/// <summary>
	/// Parents first, with world position not kept, then sets localPosition, so x and z are
	/// relative to the parent (world places when it is null) and local y is 0; active state is set
	/// last.
	/// </summary>
	static GameObject Obj(string name, float x, float z, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, 0, z);
		go.SetActive(active);
		return go;
	}

	static Renderer Art(string name, float x, float z, GameObject parent, bool active = true)
	{
		return Obj(name, x, z, parent, active).AddComponent<Renderer>();
	}

	static Image Img(string name, GameObject parent)
	{
		return Obj(name, 0, 0, parent).AddComponent<Image>();
	}

	/// <summary>
	/// A Cartoon FX effect: particles that face a random yaw, move off and stop.
	/// </summary>
	static GameObject Effect(string name, float x, float z)
	{
		GameObject go = Obj(name, x, z);
		go.AddComponent<ParticleSystem>();
		go.AddComponent<CFX_AutoStopLoopedEffect>();
		go.AddComponent<CFX_Demo_RandomDir>();
		go.AddComponent<CFX_Demo_RandomDirectionTranslate>();
		return go;
	}

	/// <summary>
	/// Nodes named prefix + index at the given places, linked both ways by edges such as "0-1 1-2".
	/// </summary>
	static List<LabyNode> Graph(string prefix, Vector3[] places, string edges, GameObject parent)
	{
		List<LabyNode> nodes = new List<LabyNode>();
		for (int i = 0; i < places.Length; i++)
			nodes.Add(Art(prefix + i, places[i].x, places[i].z, parent).gameObject.AddComponent<LabyNode>());
		foreach (string edge in edges.Split(' '))
		{
			LabyNode a = nodes[int.Parse(edge.Split('-')[0])];
			LabyNode b = nodes[int.Parse(edge.Split('-')[1])];
			a.connected.Add(b);
			b.connected.Add(a);
		}
		return nodes;
	}

	static LabyBolitas Ball(string name, LabyNode origin, LabyNode end, bool redBall, GameObject maze)
	{
		// The ball and its art are separate siblings under maze, both placed at the origin node's
		// world x and z used as local values, which agree only while Maze sits at (0, 0).
		LabyBolitas ball = Obj(name, origin.transform.position.x, origin.transform.position.z, maze).AddComponent<LabyBolitas>();
		ball.graphic = Art(name + "Art", origin.transform.position.x, origin.transform.position.z, maze).gameObject;
		ball.origin = origin;
		ball.end = end;
		ball.redBall = redBall;
		ball.red = new Color(1, 0.2f, 0.2f);
		ball.blue = new Color(0.2f, 0.4f, 1);
		ball.grey = new Color(0.5f, 0.5f, 0.5f);
		return ball;
	}
}

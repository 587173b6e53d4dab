using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads a level, runs frames of 0.02 s and hands on the player's input. Screen
/// points are world x and z, as level 0's camera looks straight down.
/// </summary>
public static class Host
{
	public const float Step = 0.02f;

	public static void Start(int level)
	{
		Engine.levels = new Action[] { Levels.Game, Levels.Rest };
		Engine.Load(level);
	}

	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / Step) && !Application.quitting; i++)
			Engine.Frame(Step);
	}

	public static GameObject Find(string name)
	{
		return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
	}

	/// <summary>
	/// Presses on the named object (on empty space without a name), moves the pointer to each
	/// screen point, one frame each, and releases.
	/// </summary>
	public static void Drag(string name, params float[] points)
	{
		GameObject target = name == null ? null : Find(name);
		if (name != null && target == null)
		{
			Console.WriteLine("no active object " + name);
			return;
		}
		Input.pressed = target;
		if (target != null)
			Input.mousePosition = new Vector3(target.transform.position.x, target.transform.position.z, 0);
		Input.mouseHeld = true;
		Engine.Frame(Step);
		for (int i = 0; i + 1 < points.Length; i += 2)
		{
			Input.mousePosition = new Vector3(points[i], points[i + 1], 0);
			Engine.Frame(Step);
		}
		Input.mouseHeld = false;
		Engine.Frame(Step);
	}

	public static void Click(string name)
	{
		Drag(name);
	}

	/// <summary>
	/// Holds a key (Escape) or a button (A, B, X, Y) for one frame.
	/// </summary>
	public static void Key(string name)
	{
		Input.held.Add(name);
		Engine.Frame(Step);
		Input.held.Remove(name);
	}

	public static void Show(string name)
	{
		Console.WriteLine("time " + Time.timeSinceLevelLoad.ToString("F2", CultureInfo.InvariantCulture));
		foreach (GameObject o in Engine.objects.ToArray())
		{
			if (o.activeInHierarchy && (name == null ? o.transform.parent == null : o.name == name))
				Print(o, 0);
		}
	}

	static void Print(GameObject o, int depth)
	{
		string line = new string(' ', 2 * depth) + o.name + " " + o.transform.position;
		Renderer renderer = o.GetComponent<Renderer>();
		if (renderer != null)
		{
			line += " colour " + renderer.material.color;
			if (renderer.material.mainTexture != null)
				line += " texture " + renderer.material.mainTexture.name;
			if (renderer.sortingLayerName != "Default" || renderer.sortingOrder != 0)
				line += " layer " + renderer.sortingLayerName + " " + renderer.sortingOrder;
		}
		Light light = o.GetComponent<Light>();
		if (light != null)
			line += " light " + light.color + " " + light.intensity.ToString("F2");
		Graphic graphic = o.GetComponent<Graphic>();
		if (graphic is Image image)
			line += " image " + image.color + " fill " + image.fillAmount.ToString("F2");
		else if (graphic != null)
			line += " text " + graphic.color;
		CanvasGroup group = o.GetComponent<CanvasGroup>();
		if (group != null)
			line += " alpha " + group.alpha.ToString("F2");
		ParticleSystem particles = o.GetComponent<ParticleSystem>();
		if (particles != null)
			line += particles.isPlaying ? " playing" : " stopped";
		Camera camera = o.GetComponent<Camera>();
		if (camera != null && camera.lastRender != null && camera.lastRender.passes.Count > 0)
			line += " renders " + string.Join(" ", camera.lastRender.passes.Select(m => m.name + string.Concat(m.values.Select(v => " " + v.Key + "=" + v.Value))));
		Console.WriteLine(line);
		for (int i = 0; i < o.transform.childCount; i++)
		{
			if (o.transform.GetChild(i).gameObject.activeSelf)
				Print(o.transform.GetChild(i).gameObject, depth + 1);
		}
	}
}

// A stand-in for the Unity engine, not Unity: levels, the frame, messages, time, input and the
// application, as shared/ENGINE.md describes them. The host (example/) hands it the level builders
// and the input state and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Set by the host: one builder per level.
		/// </summary>
		public static Action[] levels;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static int pendingLoad = -1;
		static bool loading;
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		public static void Load(int level)
		{
			foreach (GameObject o in objects.ToArray())
				Kill(o);
			destroyQueue.Clear();
			Time.timeSinceLevelLoad = 0;
			loading = true;
			levels[level]();
			loading = false;
			foreach (Component c in components.ToArray())
				Wake(c);
		}

		/// <summary>
		/// One frame of dt seconds: input, Start, mouse messages, Update, rendering, destroys, loads.
		/// </summary>
		public static void Frame(float dt)
		{
			Time.deltaTime = dt;
			Time.time += dt;
			Time.timeSinceLevelLoad += dt;
			Input.Next();
			foreach (Component c in components.ToArray())
			{
				if (!c.started && Live(c))
				{
					c.started = true;
					Send(c, "Start");
				}
			}
			if (Input.pressed != null && Input.pressed.activeInHierarchy)
			{
				if (Input.GetMouseButtonDown(0))
					Input.pressed.SendMessage("OnMouseDown");
				if (Input.GetMouseButtonUp(0))
					Input.pressed.SendMessage("OnMouseUp");
			}
			foreach (Component c in components.ToArray())
			{
				if (c.started && Live(c))
					Send(c, "Update");
			}
			foreach (Component c in components.ToArray())
			{
				if (c is Camera camera && Live(c))
					Render(camera);
			}
			foreach (Object o in destroyQueue.ToArray())
				Kill(o);
			destroyQueue.Clear();
			if (pendingLoad >= 0)
			{
				int level = pendingLoad;
				pendingLoad = -1;
				Load(level);
			}
		}

		static void Render(Camera camera)
		{
			RenderTexture source = new RenderTexture();
			foreach (Component c in camera.gameObject.components.ToArray())
			{
				RenderTexture destination = new RenderTexture();
				if (c is Behaviour && Live(c) && Send(c, "OnRenderImage", source, destination))
					source = destination;
			}
			camera.lastRender = source;
		}

		internal static bool Live(Component c)
		{
			return !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
		}

		/// <summary>
		/// Calls the message by name, public or not; false when the component has none.
		/// </summary>
		internal static bool Send(Component c, string message, params object[] args)
		{
			(Type, string) key = (c.GetType(), message);
			if (!messages.TryGetValue(key, out MethodInfo method))
				messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null);
			return true;
		}

		/// <summary>
		/// Awake (once) and OnEnable to a component that is active, unless a level is loading.
		/// </summary>
		internal static void Wake(Component c)
		{
			if (loading || c.destroyed || !c.gameObject.activeInHierarchy)
				return;
			if (!c.awoken)
			{
				c.awoken = true;
				Send(c, "Awake");
			}
			if (!(c is Behaviour b) || b.enabled)
				Send(c, "OnEnable");
		}

		internal static void Wake(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
				Wake(c);
			foreach (Transform child in go.transform.children.ToArray())
				Wake(child.gameObject);
		}

		static void Kill(Object o)
		{
			o.destroyed = true;
			if (o is Component c)
			{
				c.gameObject.components.Remove(c);
				components.Remove(c);
				return;
			}
			GameObject go = (GameObject)o;
			foreach (Transform child in go.transform.children.ToArray())
				Kill(child.gameObject);
			foreach (Component part in go.components)
			{
				part.destroyed = true;
				components.Remove(part);
			}
			go.transform.parent?.children.Remove(go.transform);
			objects.Remove(go);
		}

		/// <summary>
		/// Public List and array fields start empty, as the serializer gives them.
		/// </summary>
		internal static void FillLists(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.GetValue(c) != null)
					continue;
				if (f.FieldType.IsArray)
					f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
		}

		/// <summary>
		/// Copies an object with its children to the root, keeping its world pose and active states.
		/// Scripts get their public fields, engine parts their whole state; references into the copied
		/// hierarchy point at the copy's own parts.
		/// </summary>
		internal static GameObject Copy(GameObject original)
		{
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = Clone(original, null, pairs, map);
			root.transform.localPosition = original.transform.position;
			root.transform.localRotation = original.transform.rotation;
			foreach ((Component from, Component to) in pairs)
			{
				for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsPublic || t.Assembly == typeof(Engine).Assembly)
							f.SetValue(to, Remap(f.GetValue(from), map));
					}
				}
			}
			Wake(root);
			return root;
		}

		static GameObject Clone(GameObject original, Transform parent, List<(Component, Component)> pairs, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components)
			{
				if (c is Transform)
					continue;
				Component made = copy.Add(c.GetType());
				map[c] = made;
				pairs.Add((c, made));
			}
			foreach (Transform child in original.transform.children)
				Clone(child.gameObject, copy.transform, pairs, map);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped))
				return mapped;
			if (value is Material material)
				return material.Copy();
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum KeyCode
	{
		Escape
	}

	/// <summary>
	/// The host sets the pointer, the left button, the pressed object and the held keys and buttons
	/// (by name: Escape, A, B, X, Y) before a frame; Down and Up are true in the frame of the change.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static GameObject pressed;
		public static readonly HashSet<string> held = new HashSet<string>();
		static bool mouseNow, mouseBefore;
		static HashSet<string> now = new HashSet<string>(), before = new HashSet<string>();

		internal static void Next()
		{
			mouseBefore = mouseNow;
			mouseNow = mouseHeld;
			before = now;
			now = new HashSet<string>(held);
		}

		static bool Down(string name)
		{
			return now.Contains(name) && !before.Contains(name);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return Down(key.ToString());
		}

		public static bool GetButtonDown(string buttonName)
		{
			return Down(buttonName);
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && mouseNow;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseNow && !mouseBefore;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && !mouseNow && mouseBefore;
		}
	}

	public static class Application
	{
		/// <summary>
		/// Read by the host: the program ends after the frame.
		/// </summary>
		public static bool quitting;

		public static void Quit()
		{
			quitting = true;
		}

		/// <summary>
		/// Loads at the end of the frame.
		/// </summary>
		public static void LoadLevel(int index)
		{
			Engine.pendingLoad = index;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void DrawLine(Vector3 start, Vector3 end)
		{
		}
	}
}

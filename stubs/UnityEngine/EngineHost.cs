// Stands in for the Unity engine's player: the host side that loads the levels, runs the frame
// loop and the coroutines, and plays the part of the user (clicks and buttons).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class EngineHost {
		public const float FrameTime = 0.02f;

		private class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public double wakeAt;
		}

		private static List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		private static List<Routine> routines = new List<Routine>();
		private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static double now;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool building, quit;
		internal static string levelToLoad;

		/// <summary>
		/// Where the engine's lines go: levels loaded, sounds, animation clips and quitting.
		/// </summary>
		public static TextWriter Output = Console.Out;

		public static bool HasQuit {
			get { return quit; }
		}

		/// <summary>
		/// What the last OnGUI pass drew, a line each: "button: TEXT", "label: TEXT", "box: TEXT".
		/// </summary>
		public static IList<string> Drawn {
			get { return GUI.drawn.AsReadOnly(); }
		}

		/// <summary>
		/// Starts afresh on the platform: registers the levels by name in build order and loads
		/// level 0.
		/// </summary>
		public static void Start(RuntimePlatform platform, params KeyValuePair<string, Action>[] buildOrder) {
			levels = buildOrder.ToList();
			Application.platform = platform;
			now = 0;
			Time.time = 0f;
			quit = false;
			GUI.clicked = null;
			foreach (HashSet<string> buttons in new[] { Input.held, Input.down, Input.up, Input.pressed }) buttons.Clear();
			Load(levels[0].Key);
		}

		/// <summary>
		/// Keeps the object out of the level, as a prefab that is only instantiated.
		/// </summary>
		public static GameObject MakePrefab(GameObject go) {
			objects.Remove(go);
			foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
			return go;
		}

		public static void Run(float seconds) {
			for (int frames = (int)Math.Round(seconds / FrameTime); frames > 0 && !quit; frames--) Frame();
		}

		public static void Click(string label) {
			GUI.clicked = label;
		}

		/// <summary>
		/// Down for the next frame, and up the frame after.
		/// </summary>
		public static void Press(string button) {
			Hold(button);
			Input.pressed.Add(button);
		}

		public static void Hold(string button) {
			Input.held.Add(button);
			Input.down.Add(button);
		}

		public static void Release(string button) {
			Input.held.Remove(button);
			Input.up.Add(button);
		}

		public static void Frame() {
			now += FrameTime;
			Time.time = (float)now;
			Time.deltaTime = FrameTime;
			List<Component> live = objects.Where(o => o.active).SelectMany(o => o.components).ToList();
			foreach (Component part in live) {
				if (Runs(part) && !part.started) {
					part.started = true;
					Call(part, "Start");
				}
			}
			Broadcast(live, "FixedUpdate");
			Broadcast(live, "Update");
			foreach (Routine routine in routines.ToArray()) {
				if (routine.wakeAt <= now + 1e-4) Step(routine);
			}
			Broadcast(live, "LateUpdate");
			GUI.drawn.Clear();
			Broadcast(live, "OnGUI");
			GUI.clicked = null;
			Input.down.Clear();
			Input.up.Clear();
			foreach (string button in Input.pressed) Release(button);
			Input.pressed.Clear();
			if (levelToLoad != null) Load(levelToLoad);
		}

		private static bool Runs(Component part) {
			Behaviour behaviour = part as Behaviour;
			return part != null && part.gameObject.active && (behaviour == null || behaviour.enabled);
		}

		private static void Broadcast(List<Component> live, string method) {
			foreach (Component part in live) {
				if (Runs(part)) Call(part, method);
			}
		}

		/// <summary>
		/// Replaces the level: every object destroyed, the new one built, then awoken in the order
		/// that it created its objects.
		/// </summary>
		private static void Load(string name) {
			levelToLoad = null;
			Action build = levels.FirstOrDefault(level => level.Key == name).Value;
			if (build == null) {
				Debug.LogError("Level '" + name + "' is not registered.");
				return;
			}
			foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
			routines.Clear();
			Application.loadedLevelName = name;
			Output.WriteLine("level: " + name);
			building = true;
			build();
			building = false;
			foreach (GameObject go in objects.ToArray()) go.Awaken();
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine routine = new Routine { owner = owner, body = body };
			routines.Add(routine);
			Step(routine);
		}

		/// <summary>
		/// Runs a coroutine to its next yield; it ends with its body or when its object is
		/// destroyed or deactivated.
		/// </summary>
		private static void Step(Routine routine) {
			bool more = false;
			try {
				more = routine.owner != null && routine.owner.gameObject.active && routine.body.MoveNext();
			}
			catch (Exception e) {
				Output.WriteLine("exception: " + e);
			}
			if (!more) {
				routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.wakeAt = now + (wait != null ? wait.seconds : 0);
		}

		/// <summary>
		/// Calls the named method of the component, private ones too, if it has one; an exception
		/// is written out and the frame goes on, as in Unity.
		/// </summary>
		internal static object Call(Component part, string name, params object[] args) {
			string key = part.GetType().FullName + "." + name + "/" + args.Length;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method)) {
				for (Type t = part.GetType(); t != null && method == null; t = t.BaseType) {
					method = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
				}
				methods[key] = method;
			}
			try {
				return method == null ? null : method.Invoke(part, args);
			}
			catch (TargetInvocationException e) {
				Output.WriteLine("exception: " + e.InnerException);
				return null;
			}
		}
	}
}

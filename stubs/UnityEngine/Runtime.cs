// Stands in for the Unity engine: time, screen, input, logging, the application and the
// immediate-mode GUI, all driven by EngineHost.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float time, deltaTime;
	}

	public static class Screen {
		public static int width = 800, height = 600;
		public static bool lockCursor;
	}

	public static class Input {
		internal static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(),
			up = new HashSet<string>(), pressed = new HashSet<string>();

		public static bool GetButton(string buttonName) {
			return held.Contains(buttonName);
		}

		public static bool GetButtonDown(string buttonName) {
			return down.Contains(buttonName);
		}

		public static bool GetButtonUp(string buttonName) {
			return up.Contains(buttonName);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine("error: " + message);
		}
	}

	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static string loadedLevelName;

		public static bool isEditor {
			get { return false; }
		}

		public static void LoadLevel(string name) {
			EngineHost.levelToLoad = name;
		}

		public static void Quit() {
			EngineHost.quit = true;
			EngineHost.Output.WriteLine("quit");
		}

		public static bool CanStreamedLevelBeLoaded(int levelIndex) {
			return GetStreamProgressForLevel(levelIndex) >= 1f;
		}

		/// <summary>
		/// In a web player the levels after the first stream in over the first 5 seconds.
		/// </summary>
		public static float GetStreamProgressForLevel(int levelIndex) {
			bool web = platform == RuntimePlatform.OSXWebPlayer || platform == RuntimePlatform.WindowsWebPlayer;
			return levelIndex == 0 || !web ? 1f : Mathf.Clamp01(Time.time / 5f);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// Each OnGUI pass records what it drew; a button answers true once after the host clicked it.
	/// </summary>
	public static class GUI {
		public static GUISkin skin;
		internal static List<string> drawn = new List<string>();
		internal static string clicked;

		public static void BeginGroup(Rect position) {
		}

		public static void EndGroup() {
		}

		public static bool Button(Rect position, string text) {
			drawn.Add("button: " + text);
			if (clicked != text) return false;
			clicked = null;
			return true;
		}

		public static bool Button(Rect position, Texture image) {
			return Button(position, image.name);
		}

		public static void Box(Rect position, string text) {
			drawn.Add("box: " + text);
		}

		public static void Label(Rect position, string text) {
			drawn.Add("label: " + text);
		}
	}
}

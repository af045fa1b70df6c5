// Does the player's part of the engine: starts the game at level 0 on the engine stand-in and plays
// it from commands typed one a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		// The invariant culture makes "wait 1.5" parse with a dot, and printed numbers use a dot,
		// on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		int option = Array.IndexOf(args, "--platform");
		// --platform takes the next argument as a RuntimePlatform member name; without the option
		// the game runs as WindowsPlayer.
		Levels.Start(option >= 0 ? Enum.Parse<RuntimePlatform>(args[option + 1]) : RuntimePlatform.WindowsPlayer);
		string line;
		while (!EngineHost.HasQuit && (line = Console.ReadLine()) != null) {
			// Only the command is split off: "click Play game" gives "click" and the label "Play
			// game", with its spaces kept.
			string[] words = line.Trim().Split(' ', 2);
			string argument = words.Length > 1 ? words[1] : "";
			switch (words[0]) {
			case "wait":
				// wait runs its own frames of 0.02 seconds each, so "wait 0.1" runs 5 frames and
				// skips the single frame below.
				EngineHost.Run(float.Parse(argument));
				continue;
			case "click":
				EngineHost.Click(argument);
				break;
			case "press":
				EngineHost.Press(argument);
				break;
			case "hold":
				EngineHost.Hold(argument);
				break;
			case "release":
				EngineHost.Release(argument);
				break;
			case "enter":
				Trigger("OnTriggerEnter", argument);
				break;
			case "exit":
				Trigger("OnTriggerExit", argument);
				break;
			case "look":
				// One frame runs first so that Drawn holds a fresh OnGUI pass; continue then stops
				// a second frame from running.
				EngineHost.Frame();
				Look();
				continue;
			case "quit":
				return;
			default:
				Console.WriteLine("unknown command: " + line);
				continue;
			}
			// Each click, press, hold, release, enter or exit is followed by exactly one frame, in
			// which scripts see it.
			EngineHost.Frame();
		}
	}

	/// <summary>
	/// The player's collider enters or leaves the trigger of the active object of that name.
	/// </summary>
	public static void Trigger(string message, string name) {
		// The message goes with the player's Collider, so a receiver such as DoorManager can check
		// the player's tag.
		GameObject player = GameObject.FindGameObjectWithTag("Player"), target = GameObject.Find(name);
		if (player == null) Console.WriteLine("there is no active player");
		else if (target == null) Console.WriteLine("there is no active object named " + name);
		else target.SendMessage(message, player.GetComponent<Collider>());
	}

	private static void Look() {
		Console.WriteLine("level: " + Application.loadedLevelName);
		foreach (Camera camera in Shown<Camera>()) Console.WriteLine("camera: " + camera.name);
		foreach (string drawn in EngineHost.Drawn) Console.WriteLine(drawn);
		foreach (GUIText text in Shown<GUIText>()) Console.WriteLine("text: " + text.name + ": " + text.text);
		foreach (GUITexture texture in Shown<GUITexture>()) {
			Console.WriteLine("texture: {0} {1} alpha {2:0.##}", texture.name, texture.texture == null ? "none" : texture.texture.name, texture.color.a);
		}
		foreach (Renderer renderer in Found<Renderer>().Where(r => r.material != null && r.material.mainTexture != null)) {
			Console.WriteLine("renderer: " + renderer.name + " " + renderer.material.mainTexture.name);
		}
		foreach (Light light in Shown<Light>()) Console.WriteLine("light: {0} {1:0.##}", light.name, light.intensity);
		Color ambient = RenderSettings.ambientLight;
		// RenderSettings.skybox is read without a null check; both levels set it.
		Console.WriteLine("sky: {0} blend {1:0.##} ambient ({2:0.##}, {3:0.##}, {4:0.##})", RenderSettings.skybox.name,
			RenderSettings.skybox.GetFloat("_Blend"), ambient.r, ambient.g, ambient.b);
		Console.WriteLine("cursor: " + (Screen.lockCursor ? "locked" : "free"));
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		// This assumes the tagged player has a CharacterMotor, as the Island's player does.
		if (player != null) Console.WriteLine("player: forward speed {0:0.##}", player.GetComponent<CharacterMotor>().movement.maxForwardSpeed);
	}

	private static IEnumerable<T> Found<T>() where T : Component {
		// Renderer is not a Behaviour and has no enabled flag, so Look filters renderers by
		// material and texture instead of through Shown.
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>();
	}

	/// <summary>
	/// The enabled components of that type on active objects.
	/// </summary>
	public static IEnumerable<T> Shown<T>() where T : Behaviour {
		return Found<T>().Where(part => part.enabled);
	}
}

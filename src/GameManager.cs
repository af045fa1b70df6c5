/*
 * Holds scene-wide references and one-time setup. It finds the tagged player, tracks which object
 * acts as the active camera and initialises the localizer from every text asset under Resources.
 * Setting CurrentCamera deactivates the previous holder and activates the new one. Because the
 * player is the first holder, the first switch hides the player.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using TordeTra.Common;
using System.Globalization;

public class GameManager : Singleton<GameManager> {
	public string defaultResourceFileName;	
	public string language = "en-US";
	public bool visibleMousePointer = true;
	
	private GameObject _player;
	public static GameObject Player {
		get { return Instance._player; }
	}

	private GameObject _currentCamera;
	public static GameObject CurrentCamera {
		get { return Instance._currentCamera; }
		set {
			if (Instance._currentCamera != null) {
				Instance._currentCamera.SetActiveRecursively(false);
			}
			Instance._currentCamera = value;
			Instance._currentCamera.SetActiveRecursively(true);
		}
	}
	
	private void Awake() {
		_player = GameObject.FindGameObjectWithTag("Player");
		_currentCamera = _player;
		
		if (!Localizer.IsInitialized) {
			var resourceFiles = new Dictionary<string, Stream>();
		
			// Each asset becomes a stream keyed by its name, and Dictionary.Add throws if two
			// assets share a name.
			foreach (TextAsset asset in Resources.LoadAll(string.Empty, typeof(TextAsset))) {
				resourceFiles.Add(asset.name, new MemoryStream(asset.bytes));
			}

			Localizer.Initialize(resourceFiles, new CultureInfo(language));
			
			if (!string.IsNullOrEmpty(defaultResourceFileName)) {
				Localizer.ResourceFile = defaultResourceFileName;
			}
		}
	}
	
	private void Start() {
		Screen.lockCursor = !visibleMousePointer;
	}
	
	private void Update() {
		
	}
}

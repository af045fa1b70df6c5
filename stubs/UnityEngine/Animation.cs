// Stands in for the Unity engine: animations move no model here; a clip runs for its length in
// game time and sends its events to its GameObject as it passes them.
using System.Collections.Generic;

namespace UnityEngine {
	public class AnimationEvent {
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object {
		public float length;
		internal List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent evt) {
			events.Add(evt);
		}
	}

	public class Animation : Behaviour {
		private Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		private List<string> queued = new List<string>();
		private AnimationClip playing;
		private float time;

		public AnimationClip clip;
		public bool playAutomatically = true;

		public bool isPlaying {
			get { return playing != null; }
		}

		public void AddClip(AnimationClip clip, string newName) {
			clips[newName] = clip;
		}

		public AnimationClip GetClip(string name) {
			AnimationClip found;
			clips.TryGetValue(name, out found);
			return found;
		}

		public void Play() {
			Play(clip.name);
		}

		public void Play(string animation) {
			queued.Clear();
			Begin(animation);
		}

		/// <summary>
		/// Plays the clip once the one that is playing has ended.
		/// </summary>
		public void PlayQueued(string animation) {
			if (playing == null) Begin(animation);
			else queued.Add(animation);
		}

		private void Begin(string animation) {
			playing = GetClip(animation);
			time = 0f;
			EngineHost.Output.WriteLine("animation: " + name + " " + animation);
		}

		private void Start() {
			if (playAutomatically && clip != null) Play();
		}

		private void Update() {
			AnimationClip current = playing;
			if (current == null) return;
			float from = time;
			time += Time.deltaTime;
			bool ended = time >= current.length;
			if (ended) {
				playing = null;
				if (queued.Count > 0) {
					string next = queued[0];
					queued.RemoveAt(0);
					Begin(next);
				}
			}
			foreach (AnimationEvent evt in current.events.ToArray()) {
				if (evt.time >= from && (evt.time < time || ended)) {
					gameObject.SendMessage(evt.functionName);
				}
			}
		}
	}
}

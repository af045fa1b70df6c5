// Stands in for the Unity engine: components and scripts. They draw, light and play nothing; the
// host reads their state, and sounds are written to its output.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken, started;

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component {
			return gameObject.GetComponentInChildren<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) {
			EngineHost.StartCoroutine(this, routine);
		}
	}

	/// <summary>
	/// Keeps the pose of its object in world space; children don't follow their parent.
	/// </summary>
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		private Transform _parent;
		internal List<Transform> children = new List<Transform>();

		public Transform parent {
			get { return _parent; }
			set {
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Transform FindChild(string name) {
			return children.Find(child => child.name == name);
		}

		public void Translate(float x, float y, float z) {
			position += rotation * new Vector3(x, y, z);
		}

		public void Rotate(Vector3 eulerAngles) {
			rotation = rotation * Quaternion.Euler(eulerAngles);
		}
	}

	public class Light : Behaviour {
		public float intensity = 1f;
		public Color color = Color.white;
		public Flare flare;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;

		public void Play() {
			PlayClipAtPoint(clip, transform.position);
		}

		public void PlayOneShot(AudioClip clip) {
			PlayClipAtPoint(clip, transform.position);
		}

		/// <summary>
		/// The position is ignored and nothing is played: each sound becomes a line with the clip's
		/// name on EngineHost.Output. Unity plays the clip at that point.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			EngineHost.Output.WriteLine("sound: " + clip.name);
		}
	}

	public class ParticleSystem : Component {
		/// <summary>
		/// Nothing is drawn here, so there are no particles to emit.
		/// </summary>
		public void Play() {
		}
	}

	public class Renderer : Component {
		public Material material;
	}

	public class Collider : Component {
	}

	public class Camera : Behaviour {
	}

	public class AudioListener : Behaviour {
	}

	public class GUILayer : Behaviour {
	}

	public class GUIElement : Behaviour {
	}

	public class GUITexture : GUIElement {
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class GUIText : GUIElement {
		public string text = "";
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		/// <summary>
		/// The type is ignored, so adding a component adds nothing it requires, unlike Unity, which
		/// adds the required components; Levels adds them itself.
		/// </summary>
		public RequireComponent(Type requiredComponent) {
		}
	}
}

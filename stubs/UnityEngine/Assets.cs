// Stands in for the Unity engine: assets are plain named objects, and Resources reads the files of
// the Resources folder beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class Material : Object {
		private Dictionary<string, float> floats = new Dictionary<string, float>();

		public Texture mainTexture;

		public void SetFloat(string propertyName, float value) {
			floats[propertyName] = value;
		}

		public float GetFloat(string propertyName) {
			float value;
			floats.TryGetValue(propertyName, out value);
			return value;
		}
	}

	public class Flare : Object {
	}

	public class GUISkin : Object {
	}

	public class AudioClip : Object {
	}

	public class TextAsset : Object {
		public byte[] bytes;
	}

	public static class Resources {
		/// <summary>
		/// Each file under Resources/path, as a TextAsset named by its file name less its last
		/// extension.
		/// </summary>
		public static Object[] LoadAll(string path, Type systemTypeInstance) {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => new TextAsset { name = Path.GetFileNameWithoutExtension(f), bytes = File.ReadAllBytes(f) }).ToArray();
		}
	}

	public static class RenderSettings {
		public static Material skybox;
		public static Color ambientLight;
	}
}

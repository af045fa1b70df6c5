using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace TordeTra.Common {
	/// <summary>
	/// Serves the strings of one resource file at a time. A file is for culture X when its name
	/// ends with ".X", as Strings.fr-FR is for fr-FR.
	/// </summary>
	public static class Localizer {
		private static Dictionary<string, Dictionary<string, string>> resourceFiles;
		private static string _resourceFile;
		private static CultureInfo _culture;

		public static event EventHandler CultureChanged;

		public static bool IsInitialized {
			get { return resourceFiles != null; }
		}

		public static string ResourceFile {
			get { return _resourceFile; }
			set { _resourceFile = value; }
		}

		/// <summary>
		/// Switches to the culture's file where there is one, else keeps the file in use.
		/// </summary>
		public static CultureInfo Culture {
			get { return _culture; }
			set {
				_culture = value;
				_resourceFile = FileFor(value) ?? _resourceFile;

				if (CultureChanged != null) {
					CultureChanged(null, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Reads the named XML streams and picks the culture's file, else the first one.
		/// </summary>
		public static void Initialize(IDictionary<string, Stream> files, CultureInfo culture) {
			resourceFiles = files.ToDictionary(file => file.Key, file => XDocument.Load(file.Value).Root.Elements("data")
				.ToDictionary(data => (string)data.Attribute("name"), data => (string)data.Element("value")));
			_culture = culture;
			_resourceFile = FileFor(culture) ?? files.Keys.First();
		}

		/// <summary>
		/// The string in the file in use, or the key itself where that file lacks it.
		/// </summary>
		public static string GetResource(string key) {
			string text;
			return resourceFiles[_resourceFile].TryGetValue(key, out text) ? text : key;
		}

		private static string FileFor(CultureInfo culture) {
			return resourceFiles.Keys.FirstOrDefault(name => name.EndsWith("." + culture.Name, StringComparison.OrdinalIgnoreCase));
		}
	}
}

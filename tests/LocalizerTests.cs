/*
 * Checks the Localizer's choice of Strings file against the game's Resources folder. An unknown
 * culture falls back to en-US and French picks its own file. Changing to a culture with no file
 * raises CultureChanged once but keeps the current file, and a missing key comes back as the key
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TordeTra.Common;
using Xunit;

public class LocalizerTests {
	/// <summary>
	/// The game's own Strings files, read as GameManager hands them on.
	/// </summary>
	private static Dictionary<string, Stream> StringsFiles() {
		// Each call builds new in-memory streams positioned at zero, so every Initialize reads
		// whole files.
		return Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources")).OrderBy(f => f)
			.ToDictionary(f => Path.GetFileNameWithoutExtension(f), f => (Stream)new MemoryStream(File.ReadAllBytes(f)));
	}

	[Fact]
	public void CulturePicksItsFileAndNamedFileIsTheFallback() {
		Localizer.Initialize(StringsFiles(), new CultureInfo("de-DE"));
		Assert.Equal("Strings.en-US", Localizer.ResourceFile);

		Localizer.Initialize(StringsFiles(), new CultureInfo("fr-FR"));
		Assert.Equal("Jouer", Localizer.GetResource("Menu_Play"));

		int changes = 0;
		EventHandler count = (sender, e) => changes++;
		Localizer.CultureChanged += count;
		Localizer.Culture = new CultureInfo("de-DE");
		Localizer.CultureChanged -= count;
		Assert.Equal(1, changes);
		Assert.Equal("Strings.fr-FR", Localizer.ResourceFile);

		Localizer.ResourceFile = "Strings.en-US";
		Assert.Equal("Play", Localizer.GetResource("Menu_Play"));
		Assert.Equal("Menu_Missing", Localizer.GetResource("Menu_Missing"));
	}
}

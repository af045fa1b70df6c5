/*
 * Draws the immediate-mode main menu and its instructions, language and credits pages inside one
 * group, and switches pages on button clicks. Localized labels are cached and reloaded whenever
 * the localizer's culture changes. Play is offered only once the next level has streamed in. Play
 * and Quit play a beep and wait briefly before acting.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;
using TordeTra.SurvivalIsland.Common;
using TordeTra.Common;

[RequireComponent(typeof(AudioSource))]
public class MainMenuGUI : MonoBehaviour {
	private MenuPage currentPage;
	
	private string menuPlay, menuInstructions, menuLanguage, menuCredits, 
		menuQuit, menuLoading, labelInstructions, labelCredits, menuBack;

	/// <summary>
	/// Pixel-space rectangle built once in Start from menuArea. All button and label rects are
	/// drawn relative to its corner.
	/// </summary>
	private Rect menuAreaNormalized;
	
	public AudioClip beep;
	public GUISkin menuSkin;

	public Rect menuArea;
	public Rect playButton, instructionsButton, languageButton, 
		creditsButton, quitButton, instructionsContent, creditsContent;
	public Rect englishLanguageButton, frenchLanguageButton;
	public Texture frenchFlag, englishFlag;

	private void Start() {
		Localizer.CultureChanged += HandleLocalizerCultureChanged;
		InitializeStrings();

		// menuArea x and y are screen fractions that mark the centre, and width and height are
		// pixels. Example: (0.5, 0.5, 400, 300) on a 1280x720 screen gives a group at (440, 210)
		// sized 400x300. It is computed only once, so a later resolution change does not move it.
		menuAreaNormalized = new Rect(menuArea.x * Screen.width - menuArea.width * 0.5f, 
			menuArea.y * Screen.height - menuArea.height * 0.5f, menuArea.width, menuArea.height);

		currentPage = MenuPage.Main;
	}
	
	private void Update() {
		
	}
	
	private void OnDestroy() {
		// Removing the handler stops the localizer's event from calling into this destroyed menu.
		Localizer.CultureChanged -= HandleLocalizerCultureChanged;
	}
	
	protected void OnGUI() {
		GUI.skin = menuSkin;
		GUI.BeginGroup(menuAreaNormalized);
		
		// OnGUI runs several times per frame for different events, and GUI.Button returns true
		// only on the pass that handles the click.
		switch (currentPage) {
			case MenuPage.Main:
				UpdateMainMenu();
				break;
			case MenuPage.Instructions:
				UpdateInstructionsMenu();
				break;
			case MenuPage.Language:
				UpdateLanguageMenu();
				break;
			case MenuPage.Credits:
				UpdateCreditsMenu();
				break;
		}
		
		GUI.EndGroup();
	}
	
	private void UpdateMainMenu() {
		bool playBoolean = false, quitBoolean = false;
		
		bool instructionsBoolean = GUI.Button(instructionsButton, menuInstructions);
		bool languageBoolean = GUI.Button(languageButton, menuLanguage);
		bool creditsBoolean = GUI.Button(creditsButton, menuCredits);
		
		// Level index 1 may still be streaming. Until it can load, a box shows progress through
		// the Menu_Loading format string, so 0.427 is shown as 43.
		if (Application.CanStreamedLevelBeLoaded(1)) {
			playBoolean = GUI.Button(playButton, menuPlay);
		} else {
			var loadingPercent = Application.GetStreamProgressForLevel(1) * 100f;
			GUI.Box(playButton, string.Format(menuLoading, loadingPercent.ToString("f0")));
		}
		

		// Quit is shown only in the Windows and macOS standalone players.
		if (Application.platform == RuntimePlatform.WindowsPlayer || 
			Application.platform == RuntimePlatform.OSXPlayer) {
			quitBoolean = GUI.Button(quitButton, menuQuit);	
		}
			
		if (playBoolean) {
			StartCoroutine(ButtonAction("Island"));
		}
		
		if (instructionsBoolean) {
			ChangePage(MenuPage.Instructions);
		}
		
		if (languageBoolean) {
			ChangePage(MenuPage.Language);
		}

		if (creditsBoolean) {
			ChangePage(MenuPage.Credits);
		}

		if (quitBoolean) {
			StartCoroutine(ButtonAction("Quit"));
		}
		
	}
	
	private void UpdateInstructionsMenu() {
		// The back buttons reuse the quit button's rectangle.
		var backBoolean = GUI.Button(quitButton, menuBack);
		
		GUI.Label(instructionsContent, labelInstructions);
		
		if (backBoolean) {
			ChangePage(MenuPage.Main);
		}
	}
	
	private void UpdateLanguageMenu() {
		var backBoolean = GUI.Button(quitButton, menuBack);
		
		var frenchBoolean = GUI.Button(frenchLanguageButton, frenchFlag);
		var englishBoolean = GUI.Button(englishLanguageButton, englishFlag);

		if (frenchBoolean) {
			// 1036 and 1033 are the Windows culture identifiers for French (France) and English
			// (United States).
			ChangeLanguage(1036);
		}

		if (englishBoolean) {
			ChangeLanguage(1033);
		}

		if (backBoolean) {
			ChangePage(MenuPage.Main);
		}
	}
	
	private void UpdateCreditsMenu() {
		var backBoolean = GUI.Button(quitButton, menuBack);
		
		GUI.Label(creditsContent, labelCredits);
		
		if (backBoolean) {
			ChangePage(MenuPage.Main);
		}		
	}
	
	private IEnumerator ButtonAction(string levelToLoad) {
		audio.PlayOneShot(beep);
		// The wait lets the beep be heard before the scene unloads or the application quits.
		yield return new WaitForSeconds(0.35f);
		// Quit is a sentinel compared case-insensitively, and any other string is loaded as a
		// scene name.
		if (string.Equals(levelToLoad, "Quit", System.StringComparison.OrdinalIgnoreCase)) {
			Application.Quit();			
		} else {
			Application.LoadLevel(levelToLoad);
		}
	}
	
	private void ChangePage(MenuPage page) {
		audio.PlayOneShot(beep);
		currentPage = page;
	}
	
	private void ChangeLanguage(int lcid) {
		audio.PlayOneShot(beep);
		Localizer.Culture = new CultureInfo(lcid);
	}
	
	private void HandleLocalizerCultureChanged(object sender, System.EventArgs e) {
		InitializeStrings();
	}
	
	private void InitializeStrings() {
		menuLoading = Localizer.GetResource("Menu_Loading");
		menuPlay = Localizer.GetResource("Menu_Play");
		menuInstructions = Localizer.GetResource("Menu_Instructions");
		menuLanguage = Localizer.GetResource("Menu_Language");
		menuCredits = Localizer.GetResource("Menu_Credits");
		menuQuit = Localizer.GetResource("Menu_Quit");
		labelInstructions = Localizer.GetResource("Menu_Instructions_Content");
		labelCredits = Localizer.GetResource("Menu_Credits_Content");
		menuBack = Localizer.GetResource("Menu_Back");
	}
}

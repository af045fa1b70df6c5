/*
 * Plays the game as a player would and checks what it shows and writes. The constructor starts a
 * new game, and each test then clicks GUI buttons, fires trigger events on objects found by name
 * and advances time through EngineHost. The assertions read three things: the GUI lines recorded
 * during the last OnGUI pass, the fields of components looked up by name, and the lines captured
 * from EngineHost.Output. Dispose checks that the captured output never contains "exception:", so
 * an exception logged by game code fails the test even when every assertion passed.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using TordeTra.Common;
using TordeTra.SurvivalIsland.Common;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, each on a freshly started game that the example's levels build, played through
/// the engine stand-in's host side as a player would.
/// </summary>
public class JobTests : IDisposable {
	/// <summary>
	/// The English main menu of a standalone player, in drawing order. It is compared with
	/// Assert.Equal, so an added, missing or reordered button fails every test that uses it.
	/// </summary>
	private static readonly string[] EnglishMainMenu = { "button: Instructions", "button: Language", "button: Credits", "button: Play", "button: Quit" };
	/// <summary>
	/// Each test instance gets its own writer, so Logged and the Dispose check only see this test's
	/// output.
	/// </summary>
	private readonly StringWriter output = new StringWriter();

	public JobTests() {
		EngineHost.Output = output;
		// What a new run of the program starts with: no shy won yet, and English.
		CoconutShy.hasWon = false;
		// Skipped while the Localizer has not been initialised yet. Otherwise a French choice made
		// by an earlier test would carry into this one through the Localizer's static state.
		if (Localizer.IsInitialized) Localizer.Culture = new CultureInfo("en-US");
		Levels.Start(RuntimePlatform.WindowsPlayer);
		// One frame lets the menu draw once, since MenuPagesShowAndBackReturnsToMain reads
		// EngineHost.Drawn before doing anything else.
		EngineHost.Frame();
	}

	public void Dispose() {
		// Restored before the assertion, so the console is back for later code even when the check
		// below throws.
		EngineHost.Output = Console.Out;
		Assert.DoesNotContain("exception:", output.ToString());
	}

	/// <summary>
	/// The stub GUI's Button returns true only once, for the label the host clicked and during a
	/// later OnGUI pass. The 0.04-second run gives that pass, and the page change, time to happen.
	/// </summary>
	private static void Click(string label) {
		EngineHost.Click(label);
		EngineHost.Run(0.04f);
	}

	/// <summary>
	/// Click plus this run makes 0.44 seconds in all. That is past the switch, which the third test
	/// sees between 0.32 and 0.36 seconds after the click frame.
	/// </summary>
	private static void Play() {
		Click("Play");
		EngineHost.Run(0.4f);
		Assert.Equal("Island", Application.loadedLevelName);
	}

	/// <summary>
	/// One frame after the event lets any code that reacts in its next update do so before the
	/// assertions run.
	/// </summary>
	private static void Enter(string name) {
		Program.Trigger("OnTriggerEnter", name);
		EngineHost.Frame();
	}

	private static void Exit(string name) {
		Program.Trigger("OnTriggerExit", name);
		EngineHost.Frame();
	}

	/// <summary>
	/// Find skips inactive and destroyed objects, so for those this throws a NullReferenceException
	/// rather than returning null.
	/// </summary>
	private static T Get<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// A disabled hint reads as null, which is how the tests tell that a hint has timed out.
	/// </summary>
	private static string Hint() {
		GUIText hint = Get<GUIText>("Hint");
		return hint.enabled ? hint.text : null;
	}

	private static string ShownCamera() {
		// Single fails when no camera or more than one camera is shown, so each check also proves
		// the other cameras are off.
		return Program.Shown<Camera>().Single().name;
	}

	private bool Logged(string line) {
		// The appended newline stops a line that only begins with the text, and carries more words
		// after it, from counting.
		return output.ToString().Contains(line + Environment.NewLine);
	}

	/// <summary>
	/// All three targets fall within three frames. AllThreeTargetsDownAtOnceWinTheShy shows that
	/// hits spread over seconds do not win.
	/// </summary>
	private static void WinShy() {
		Enter("Target1");
		Enter("Target2");
		Enter("Target3");
	}

	[Fact]
	public void MenuPagesShowAndBackReturnsToMain() {
		Assert.Equal(EnglishMainMenu, EngineHost.Drawn);
		// Each row pairs a button with a line its page must draw. The page must also offer Back
		// and hide Play, and Back must restore the exact main menu.
		foreach (string[] page in new[] { new[] { "Instructions", "label: " + Localizer.GetResource("Menu_Instructions_Content") },
			new[] { "Credits", "label: A game by TordeTra." }, new[] { "Language", "button: French flag" } }) {
			Click(page[0]);
			Assert.Contains(page[1], EngineHost.Drawn);
			Assert.Contains("button: Back", EngineHost.Drawn);
			Assert.DoesNotContain("button: Play", EngineHost.Drawn);
			Click("Back");
			Assert.Equal(EnglishMainMenu, EngineHost.Drawn);
		}
	}

	[Fact]
	public void FlagsSwitchEveryMenuString() {
		Click("Language");
		Click("French flag");
		// "Retour" is the translated Back button, so a Back label that stayed in English would
		// make this click find nothing.
		Click("Retour");
		Assert.Equal(new[] { "button: Instructions", "button: Langue", "button: Crédits", "button: Jouer", "button: Quitter" }, EngineHost.Drawn);
		Click("Crédits");
		Assert.Contains("label: Un jeu de TordeTra.", EngineHost.Drawn);
		Click("Retour");
		Click("Langue");
		Click("English flag");
		Click("Back");
		Assert.Equal(EnglishMainMenu, EngineHost.Drawn);
	}

	[Fact]
	public void PlayLoadsIslandAfterTheBeepAndQuitEndsOnlyStandalonePlayers() {
		// Clicking and running a single frame lets the beep be checked on the click frame itself,
		// before the level change that follows it.
		EngineHost.Click("Play");
		EngineHost.Frame();
		Assert.True(Logged("sound: Beep"));
		EngineHost.Run(0.32f);
		Assert.Equal("Menu", Application.loadedLevelName);
		EngineHost.Run(0.04f);
		Assert.Equal("Island", Application.loadedLevelName);

		// Levels.Start restarts the game in place, here as a standalone player where Quit is drawn
		// and ends the run.
		Levels.Start(RuntimePlatform.WindowsPlayer);
		Click("Quit");
		EngineHost.Run(0.4f);
		Assert.True(EngineHost.HasQuit);

		// In a web player the stub reports stream progress as Time.time / 5. After 2.5 seconds
		// that is 2.5 / 5, so a 50% box stands in place of Play, and after 5 seconds Play appears.
		// Quit is never drawn there.
		Levels.Start(RuntimePlatform.WindowsWebPlayer);
		EngineHost.Run(2.5f);
		Assert.Equal(new[] { "button: Instructions", "button: Language", "button: Credits", "box: Loading... 50%" }, EngineHost.Drawn);
		EngineHost.Run(2.5f);
		Assert.Equal(new[] { "button: Instructions", "button: Language", "button: Credits", "button: Play" }, EngineHost.Drawn);
	}

	[Fact]
	public void IslandTakesTheChosenLanguageAndLocksTheCursor() {
		Assert.False(Screen.lockCursor);
		Click("Language");
		Click("French flag");
		Click("Retour");
		Click("Jouer");
		EngineHost.Run(0.4f);
		Assert.True(Screen.lockCursor);
		Enter("NoSwimmingSign");
		Assert.Equal("Baignade interdite : la mer est pleine de requins.", Hint());
	}

	[Fact]
	public void CellsChargeTheGeneratorWhichUnlocksTheDoorWhenFull() {
		Play();
		Renderer meter = Get<Renderer>("ChargeMeter");
		Enter("Generator");
		Assert.Equal("The generator has no power. Find some power cells.", Hint());
		Enter("PowerCell1");
		Enter("PowerCell2");
		// A collected cell is either destroyed or inactive, since Find skips both.
		Assert.Null(GameObject.Find("PowerCell1"));
		Assert.Equal("Charge 2", Get<GUITexture>("ChargeHUD").texture.name);
		Enter("Generator");
		Assert.Equal("Meter 2", meter.material.mainTexture.name);
		Assert.Equal("The generator needs more power cells.", Hint());
		Assert.False(Get<GUITexture>("ChargeHUD").enabled);
		Enter("PowerCell3");
		Enter("Generator");
		Enter("OutpostDoor");
		Assert.False(Logged("animation: OutpostDoor DoorOpen"));
		Assert.Equal("Meter 3", meter.material.mainTexture.name);

		// The fourth cell only comes from winning the coconut shy, whose prize is a PowerCell
		// clone. Meter 4 is the full charge that opens the door and turns its light green.
		WinShy();
		Enter("PowerCell(Clone)");
		Enter("Generator");
		Assert.Equal("Meter 4", meter.material.mainTexture.name);
		Assert.Equal("The generator is full. The outpost door is open.", Hint());
		Assert.Equal(Color.green, Get<Light>("DoorLight").color);
		Assert.True(Get<Light>("OutpostLight").enabled);
		Enter("OutpostDoor");
		Assert.True(Logged("animation: OutpostDoor DoorOpen"));
		Assert.True(Logged("sound: Door"));
		Exit("OutpostDoor");
		Assert.True(Logged("animation: OutpostDoor DoorClose"));
	}

	[Fact]
	public void AllThreeTargetsDownAtOnceWinTheShy() {
		Play();
		Enter("Target1");
		// Hits 2 and 1.1 seconds apart neither win nor spawn the prize cell. After 3 more seconds,
		// hits that fall together do.
		EngineHost.Run(2f);
		Enter("Target2");
		EngineHost.Run(1.1f);
		Enter("Target3");
		Assert.False(Logged("sound: Win"));
		Assert.Null(GameObject.Find("PowerCell(Clone)"));

		EngineHost.Run(3f);
		WinShy();
		Assert.True(Logged("sound: Win"));
		Assert.NotNull(GameObject.Find("PowerCell(Clone)"));
		Assert.Null(GameObject.Find("powerCell"));
		EngineHost.Run(10f);
		Assert.Equal(DayPhase.Dusk, DayNightController.CurrentPhase);
	}

	[Fact]
	public void MatchesLightTheFireAndTheRegularEndingReturnsToMenu() {
		Play();
		Enter("Campfire");
		Assert.Equal("You need matches to light the fire.", Hint());
		// The hint has gone within 5 seconds, and entering the fire again brings it back.
		EngineHost.Run(5f);
		Assert.Null(Hint());
		Enter("Campfire");
		Assert.Equal("You need matches to light the fire.", Hint());

		Enter("Matchbox");
		Assert.True(Get<GUITexture>("MatchboxHUD").enabled);
		Enter("Campfire");
		Light fire = Get<Light>("Campfire");
		Assert.True(fire.enabled);
		Assert.True(Logged("sound: Fire"));
		EngineHost.Run(1f);
		// After one second the intensity is between 0.7 and 0.8; after 2.1 seconds it is exactly
		// 1.5. So the rise must stop at 1.5 rather than overshoot.
		Assert.InRange(fire.intensity, 0.7f, 0.8f);
		EngineHost.Run(1.1f);
		Assert.Equal(1.5f, fire.intensity);

		// The ending times add up from here. The black bars appear and the HUD hides within 13
		// seconds, and the ending camera shows with the player gone 2 seconds later. The three
		// texts follow 8, 22 and 34.5 seconds after that, and the menu loads 15 seconds after the
		// last.
		EngineHost.Run(13f);
		Assert.NotNull(GameObject.Find("BlackBars(Clone)"));
		Assert.False(Get<GUITexture>("MatchboxHUD").enabled);
		EngineHost.Run(2f);
		Assert.Equal("EndingCamera", ShownCamera());
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));
		Assert.True(Logged("animation: ShipModel CruiseIn"));
		EngineHost.Run(8f);
		Assert.Equal("A ship saw the smoke of your fire.", Get<GUIText>("WinText").text);
		EngineHost.Run(14f);
		Assert.Equal("You are going home.", Get<GUIText>("WinSubtext").text);
		EngineHost.Run(12.5f);
		Assert.Equal("Rescued!", Get<GUIText>("WinTitle").text);
		Assert.Equal("Some say the island hides another way out...", Get<GUIText>("WinText").text);
		EngineHost.Run(15f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void MagicCoconutCallsTheShipWhoseCockpitEndsTheGame() {
		Play();
		// The cell is picked up first so that the charge HUD is on. The HUD must then be off while
		// the ship cameras show and back on afterwards.
		Enter("PowerCell1");
		Enter("MagicCoconut");
		Assert.True(Get<GUITexture>("CoconutHUD").enabled);
		Assert.Equal("A magic coconut! Press Use to call for help from far away.", Hint());
		EngineHost.Press("Use");
		// Cameras after Use: ship camera 1 by 5 seconds, camera 2 by 8 seconds, and the main
		// camera again by 19 seconds.
		EngineHost.Run(5f);
		Assert.Equal("ShipCamera1", ShownCamera());
		Assert.False(Get<GUITexture>("ChargeHUD").enabled);
		EngineHost.Run(3f);
		Assert.Equal("ShipCamera2", ShownCamera());
		EngineHost.Run(11f);
		Assert.Equal("Main Camera", ShownCamera());
		Assert.True(Get<GUITexture>("ChargeHUD").enabled);
		Assert.Equal("A ship has landed. Climb into its cockpit.", Hint());

		// Entering and leaving the ship opens its cockpit, and 1.5 seconds later it has closed
		// again.
		Enter("__AWing");
		Exit("__AWing");
		Assert.True(Logged("animation: __AWing AWingOpenCockpit"));
		Assert.True(Logged("sound: Cockpit open"));
		EngineHost.Run(1.5f);
		Assert.True(Logged("animation: __AWing AWingCloseCockpit"));
		Enter("Cockpit");
		Assert.Equal("CockpitCamera", ShownCamera());
		EngineHost.Run(12f);
		Assert.Equal("Out of this world!", Get<GUIText>("WinTitle").text);
		Assert.Equal("You left the island among the stars.", Get<GUIText>("WinText").text);
		EngineHost.Run(15f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void OverlappingHintsStayUpAndHelpShowsTheLastAgain() {
		Play();
		Enter("NoSwimmingSign");
		Assert.Equal("No swimming: the sea is full of sharks.", Hint());
		// The generator hint, entered 3 seconds after the sign hint, is still up 2.5 seconds later
		// and gone 2.6 seconds after that. Help then shows the generator hint, the last one,
		// rather than the sign hint.
		EngineHost.Run(3f);
		Enter("Generator");
		EngineHost.Run(2.5f);
		Assert.Equal("The generator has no power. Find some power cells.", Hint());
		EngineHost.Run(2.6f);
		Assert.Null(Hint());
		EngineHost.Press("Help");
		EngineHost.Run(0.04f);
		Assert.Equal("The generator has no power. Find some power cells.", Hint());
	}

	[Fact]
	public void Fire1DoublesTheSpeedsOnTheGroundOnly() {
		Play();
		CharacterMotorMovement movement = GameManager.Player.GetComponent<CharacterMotor>().movement;
		EngineHost.Hold("Fire1");
		EngineHost.Frame();
		// 10 is the normal speed in all three directions, and 20 while Fire1 is held. Holding Jump
		// as well brings them back to 10 even though Fire1 stays held.
		Assert.Equal(new[] { 20f, 20f, 20f }, new[] { movement.maxForwardSpeed, movement.maxBackwardsSpeed, movement.maxSidewaysSpeed });
		EngineHost.Hold("Jump");
		EngineHost.Frame();
		Assert.Equal(new[] { 10f, 10f, 10f }, new[] { movement.maxForwardSpeed, movement.maxBackwardsSpeed, movement.maxSidewaysSpeed });
		EngineHost.Release("Jump");
		EngineHost.Frame();
		Assert.Equal(20f, movement.maxForwardSpeed);
		EngineHost.Release("Fire1");
		EngineHost.Frame();
		Assert.Equal(10f, movement.maxForwardSpeed);
	}

	[Fact]
	public void MenuDayHoldsThenBlendsIntoDusk() {
		// On the menu level the day holds blend 0 and sun 0.4 through 99.9 seconds, then blends to
		// dusk over about 10 seconds. Five seconds in, the blend is about half and the sun about
		// 0.26, half-way between 0.4 and 0.12.
		Light sun = Get<Light>("Sun");
		Material water = GameObject.Find("DayNightController").GetComponent<DayNightController>().waterMaterial;
		EngineHost.Run(99.9f);
		Assert.Equal(0f, RenderSettings.skybox.GetFloat("_Blend"));
		Assert.Equal(0.4f, sun.intensity);
		EngineHost.Run(5f);
		Assert.Equal("Day sky", RenderSettings.skybox.name);
		Assert.InRange(RenderSettings.skybox.GetFloat("_Blend"), 0.45f, 0.55f);
		Assert.InRange(sun.intensity, 0.25f, 0.27f);
		Assert.InRange(water.GetFloat("_Emission"), 0.6f, 0.7f);
		Assert.InRange(RenderSettings.ambientLight.r, 0.72f, 0.76f);
		EngineHost.Run(5.2f);
		Assert.Equal(DayPhase.Dusk, DayNightController.CurrentPhase);
		Assert.Equal("Dusk sky", RenderSettings.skybox.name);
		Assert.Equal(0.12f, sun.intensity);
	}

	[Fact]
	public void MeterChargeOnlyRises() {
		Play();
		ChargeMeter meter = GameObject.Find("ChargeMeter").GetComponent<ChargeMeter>();
		// A lower value is ignored, and setting the same value again plays no sound. So 2, 1, 2
		// leaves charge 2 and exactly one "Meter charge" line.
		meter.Charge = 2;
		meter.Charge = 1;
		meter.Charge = 2;
		Assert.Equal(2, meter.Charge);
		Assert.Equal("Meter 2", meter.renderer.material.mainTexture.name);
		Assert.Single(output.ToString().Split(Environment.NewLine), line => line == "sound: Meter charge");
	}

	[Fact]
	public void SpecialEndingPart1LeavesTheRegularEndingFreeButPart2ClosesIt() {
		Play();
		Enter("MagicCoconut");
		EngineHost.Press("Use");
		Enter("Matchbox");
		Enter("Campfire");
		EngineHost.Run(17.1f);
		Assert.NotNull(GameObject.Find("__Ship"));

		// Levels.Start restarts the game between the two parts. In the second part the regular
		// ending is started by hand after the cockpit, and the ship is then checked to be gone.
		Levels.Start(RuntimePlatform.WindowsPlayer);
		Play();
		Enter("MagicCoconut");
		EngineHost.Press("Use");
		EngineHost.Run(19f);
		Enter("Cockpit");
		EngineHost.Run(2f);
		EndingManager.PlayRegularEnding();
		EngineHost.Run(17.1f);
		Assert.Null(GameObject.Find("__Ship"));
	}

	[Fact]
	public void SecondDisableKeepsTheFirstSavedStates() {
		Play();
		Enter("PowerCell1");
		// After two disables and one restore, the HUD turned on by the cell must be on again. So
		// the second disable must not overwrite the states saved by the first with the already
		// disabled ones.
		GUIManager.DisableGUIElements();
		GUIManager.DisableGUIElements();
		GUIManager.RestoreGUIElements();
		Assert.True(Get<GUITexture>("ChargeHUD").enabled);
	}

	[Fact]
	public void ManualTransitionIsIgnoredWhileABlendRuns() {
		Play();
		// Dusk arrives 10.1 seconds after the first call, as long as one blend takes in
		// MenuDayHoldsThenBlendsIntoDusk. This shows that the second call, made 5 seconds in, did
		// not restart the blend.
		DayNightController.StartTransition();
		EngineHost.Run(5f);
		DayNightController.StartTransition();
		EngineHost.Run(5.1f);
		Assert.Equal(DayPhase.Dusk, DayNightController.CurrentPhase);
	}
}

// Does the editor's part: builds the Menu and Island levels from the game's own scripts, with the
// fields that its scenes would set. Art is blank: named textures, sounds and materials, and
// animation clips with only a name, a length and their events.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TordeTra.SurvivalIsland.Common;

/// <summary>
/// Menu and Island each build a whole level from nothing by creating GameObjects in order and
/// setting their fields. The private helpers build the repeated parts, and anything passed to
/// EngineHost.MakePrefab is kept out of the level so that scripts can instantiate it later.
/// </summary>
public static class Levels {
	/// <summary>
	/// Starts the game afresh on the platform, at level 0, Menu.
	/// </summary>
	public static void Start(RuntimePlatform platform) {
		// The pairs give the build order, so Menu is level 0 and Island is level 1. EngineHost
		// finds a level to load by these exact names, so a level loaded by name must match them.
		EngineHost.Start(platform, new KeyValuePair<string, Action>("Menu", Menu), new KeyValuePair<string, Action>("Island", Island));
	}

	public static void Menu() {
		// The GameManager is created first, and EngineHost.Load awakens objects in creation order;
		// true shows the mouse pointer on the menu.
		Game(true);
		Make("Main Camera").AddComponent<Camera>();
		// The menu's day cycle runs without manual control, unlike the Island's.
		DayCycle(false);

		GameObject menuObject = Make("Menu");
		menuObject.AddComponent<AudioSource>();
		MainMenuGUI menu = menuObject.AddComponent<MainMenuGUI>();
		menu.beep = Asset<AudioClip>("Beep");
		menu.menuSkin = Asset<GUISkin>("Menu skin");
		menu.menuArea = new Rect(0.5f, 0.6f, 300, 320);
		// The buttons sit 50 apart from y 0 to 150 and are each 40 high, leaving gaps of 10. The
		// quit button at 270 ends at 310, inside the area's 320 height.
		menu.playButton = new Rect(50, 0, 200, 40);
		menu.instructionsButton = new Rect(50, 50, 200, 40);
		menu.languageButton = new Rect(50, 100, 200, 40);
		menu.creditsButton = new Rect(50, 150, 200, 40);
		menu.quitButton = new Rect(50, 270, 200, 40);
		// Instructions and credits take the area's full 300 width and end at 260, just above the
		// quit button at 270.
		menu.instructionsContent = menu.creditsContent = new Rect(0, 0, 300, 260);
		// The two 100-wide flags at x 40 and 160 end at 140 and 260. That leaves a gap of 20
		// between them and 40 spare on each side of the 300-wide area.
		menu.frenchLanguageButton = new Rect(40, 80, 100, 70);
		menu.englishLanguageButton = new Rect(160, 80, 100, 70);
		menu.frenchFlag = Asset<Texture2D>("French flag");
		menu.englishFlag = Asset<Texture2D>("English flag");

		GameObject title = Make("Title");
		title.AddComponent<GUITexture>().texture = Asset<Texture2D>("Title");
		title.AddComponent<Animator>();

		// The menu's fader stays in the level and fades Out over the 2 seconds that Fader sets.
		Fader("Fader", FaderDirection.Out);
	}

	public static void Island() {
		// The Island hides the mouse pointer.
		Game(false);
		Make("Hint").AddComponent<HintManager>().gameObject.AddComponent<GUIText>();
		// The three HUD textures start disabled, and the same components are given to both
		// GUIManager and the player's Inventory.
		GUITexture chargeHud = Hud("ChargeHUD", "Charge 1"), matchboxHud = Hud("MatchboxHUD", "Matchbox"), coconutHud = Hud("CoconutHUD", "Coconut");
		Make("GUIManager").AddComponent<GUIManager>().guiElements = new GUIElement[] { chargeHud, matchboxHud, coconutHud };
		DayCycle(true);

		GameObject player = Make("Player");
		// DoorManager checks this tag on the collider that enters, and Program finds the player by
		// it.
		player.tag = "Player";
		player.AddComponent<CharacterMotor>();
		player.AddComponent<CharacterRun>();
		Inventory inventory = player.AddComponent<Inventory>();
		inventory.chargeHudGUI = chargeHud;
		inventory.matchboxGUI = matchboxHud;
		inventory.coconutGUI = coconutHud;
		// This gives Charge 1 to Charge 4. The charge HUD starts on its own texture, also named
		// Charge 1, which is a separate object from the first of these.
		inventory.hudCharge = Textures("Charge {0}", 1, 4);
		inventory.defaultCollectSound = Asset<AudioClip>("Collect");
		inventory.cellCollectSound = Asset<AudioClip>("Cell collect");
		inventory.coconutCollectSound = Asset<AudioClip>("Coconut collect");
		// This Collider is what Program.Trigger sends with OnTriggerEnter and OnTriggerExit.
		player.AddComponent<Collider>();
		player.AddComponent<PlayerCollisions>();
		Make("Main Camera", player).AddComponent<Camera>();

		GameObject cellPrefab = Make("PowerCell");
		cellPrefab.AddComponent<PowerCell>();
		// The reward cell is only a prefab and stays out of the level; PowerCell1 to PowerCell3,
		// placed below, are the cells in the level.
		EngineHost.MakePrefab(cellPrefab);
		for (int i = 1; i <= 3; i++) {
			Make("PowerCell" + i).AddComponent<PowerCell>();
		}

		GameObject generator = Make("Generator");
		generator.AddComponent<Generator>();
		GameObject meterObject = Make("ChargeMeter", generator);
		meterObject.AddComponent<AudioSource>().clip = Asset<AudioClip>("Meter charge");
		ChargeMeter meter = meterObject.AddComponent<ChargeMeter>();
		// This gives five textures, Meter 0 to Meter 4. The renderer's material starts on Meter 0,
		// the first of this same array.
		meter.meterCharge = Textures("Meter {0}", 0, 5);
		meterObject.AddComponent<Renderer>().material = new Material { name = "Meter", mainTexture = meter.meterCharge[0] };
		meter.doorLight = Make("DoorLight").AddComponent<Light>();
		// The door light starts red and the outpost light starts off.
		meter.doorLight.color = new Color(1f, 0f, 0f, 1f);
		meter.outpostLight = Make("OutpostLight").AddComponent<Light>();
		meter.outpostLight.enabled = false;
		meter.currentDoor = Make("OutpostDoor");
		// DoorManager plays DoorOpen and DoorClose by name and plays its AudioSource, so the door
		// gets an Animation with those two clips and the Door sound.
		meter.currentDoor.AddComponent<DoorManager>();
		Clips(meter.currentDoor, Clip("DoorOpen", 1f), Clip("DoorClose", 1f));
		meter.currentDoor.AddComponent<AudioSource>().clip = Asset<AudioClip>("Door");

		Make("Matchbox").AddComponent<MatchBox>();

		GameObject campfire = Make("Campfire");
		// The campfire's light starts off, and its Campfire script gets a lightIntensity of 1.5.
		campfire.AddComponent<Light>().enabled = false;
		campfire.AddComponent<AudioSource>().clip = Asset<AudioClip>("Fire");
		Make("Flames", campfire).AddComponent<ParticleSystem>();
		campfire.AddComponent<Campfire>().lightIntensity = 1.5f;

		GameObject shyObject = Make("CoconutShy");
		shyObject.AddComponent<AudioSource>();
		CoconutShy shy = shyObject.AddComponent<CoconutShy>();
		shy.winSound = Asset<AudioClip>("Win");
		// Target1 to Target3 each get an Animation holding TargetDown and TargetUp, half a second
		// each, which are the names Target plays. The Target itself is added only after that.
		// Clips returns the Animation, whose gameObject leads back to the target object.
		shy.targets = Enumerable.Range(1, 3).Select(i => Clips(Make("Target" + i), Clip("TargetDown", 0.5f), Clip("TargetUp", 0.5f)).gameObject.AddComponent<Target>()).ToArray();
		// This is a child named powerCell, in lower case, under the shy; it is separate from the
		// rewardPrefab set next.
		Make("powerCell", shyObject);
		shy.rewardPrefab = cellPrefab;

		Make("MagicCoconut").AddComponent<MagicCoconut>();
		Make("NoSwimmingSign").AddComponent<NoSwimmingSign>();

		GUIText winTitle = WinText("WinTitle"), winText = WinText("WinText"), winSubtext = WinText("WinSubtext");
		Camera endingCamera = Make("EndingCamera").AddComponent<Camera>();
		endingCamera.transform.position = new Vector3(0f, 10f, -20f);
		// EngineHost.Frame runs components only on active objects, so the ending cameras and the
		// fake water stay idle until something activates them.
		endingCamera.gameObject.active = false;
		GameObject shipCamera1 = Make("ShipCamera1");
		shipCamera1.AddComponent<Camera>();
		shipCamera1.active = false;
		GameObject shipCamera2 = Make("ShipCamera2");
		shipCamera2.transform.position = new Vector3(20f, 5f, 0f);
		shipCamera2.AddComponent<Camera>();
		shipCamera2.AddComponent<SmoothLookAt>();
		shipCamera2.active = false;
		GameObject spectatePoint2 = Make("SpectatePoint2"), shipSpawnPoint = Make("ShipSpawnPoint");
		shipSpawnPoint.transform.position = new Vector3(0f, 0f, 200f);
		GameObject fakeWater = Make("FakeWater");
		fakeWater.active = false;

		EndingManager endings = Make("EndingManager").AddComponent<EndingManager>();
		// The two endings are objects that EndingManager already holds; the level only sets their
		// fields.
		RegularEnding regular = endings.regularEnding;
		SpecialEnding special = endings.specialEnding;
		regular.endingCamera = endingCamera;
		regular.spectactePoint2 = spectatePoint2.transform;
		regular.shipPrefab = Ship();
		regular.shipSpawnPoint = shipSpawnPoint.transform;
		regular.fakeWater = fakeWater;
		// The win title and text, loading screen, fader and black bars are shared by both endings;
		// only the regular ending gets the subtext.
		regular.winTitle = special.winTitle = winTitle;
		regular.winText = special.winText = winText;
		regular.winSubtext = winSubtext;
		regular.loadingGUI = special.loadingGUI = Loading();
		// This second fader fades In and, unlike the menu's, is taken out of the level as a
		// prefab.
		regular.fader = special.fader = EngineHost.MakePrefab(Fader("Fade", FaderDirection.In));
		regular.blackBarsPrefab = special.blackBarsPrefab = BlackBars();
		special.spaceShipPrefab = AWing();
		special.camera1 = shipCamera1;
		special.camera2 = shipCamera2;
		special.preEndingTime = 2f;
	}

	private static void Game(bool visibleMousePointer) {
		GameManager game = Make("GameManager").AddComponent<GameManager>();
		// The game uses en-US with Strings.en-US as its default file, which by Localizer's naming
		// rule is the file for en-US.
		game.language = "en-US";
		game.defaultResourceFileName = "Strings.en-US";
		game.visibleMousePointer = visibleMousePointer;
	}

	/// <summary>
	/// The sun and the day/night controller, starting at Day with the day sky set as a scene sets it.
	/// </summary>
	private static void DayCycle(bool manualControl) {
		Light sun = Make("Sun").AddComponent<Light>();
		DayNightController cycle = Make("DayNightController").AddComponent<DayNightController>();
		cycle.manualControl = manualControl;
		cycle.startingPhase = DayPhase.Day;
		cycle.dawnSkybox = Asset<Material>("Dawn sky");
		cycle.daySkybox = Asset<Material>("Day sky");
		cycle.duskSkybox = Asset<Material>("Dusk sky");
		cycle.nightSkybox = Asset<Material>("Night sky");
		cycle.dayFlare = Asset<Flare>("Sun flare");
		cycle.currentLight = sun;
		cycle.waterMaterial = Asset<Material>("Water");
		// Program.Look reads the sky's name and _Blend without a null check, so each level must
		// set RenderSettings.skybox here. It is the same Material as daySkybox.
		RenderSettings.skybox = cycle.daySkybox;
	}

	private static GUITexture Hud(string name, string texture) {
		GUITexture hud = Make(name).AddComponent<GUITexture>();
		hud.texture = Asset<Texture2D>(texture);
		// The HUD starts disabled, so Program.Look, which lists only enabled GUITextures, shows no
		// HUD until a script enables it.
		hud.enabled = false;
		return hud;
	}

	private static GUIText WinText(string name) {
		GUIText text = Make(name).AddComponent<GUIText>();
		// The text starts hidden, like the HUD textures.
		text.enabled = false;
		return text;
	}

	private static GameObject Fader(string name, FaderDirection direction) {
		GameObject fader = Make(name);
		// Every fader uses the Black texture and a 2 second fade; only the direction differs.
		fader.AddComponent<GUITexture>().texture = Asset<Texture2D>("Black");
		ManualFader manualFader = fader.AddComponent<ManualFader>();
		manualFader.faderDirection = direction;
		manualFader.fadeTime = 2f;
		return fader;
	}

	private static BlackBars BlackBars() {
		GameObject bars = Make("BlackBars");
		Make("BottomBar", bars).AddComponent<GUITexture>().texture = Asset<Texture2D>("Black");
		Make("TopBar", bars).AddComponent<GUITexture>().texture = Asset<Texture2D>("Black");
		// MakePrefab runs before BlackBars is added and takes the bars and both children out of
		// the level. The component added afterwards is on the same object, so the prefab carries
		// it.
		EngineHost.MakePrefab(bars);
		return bars.AddComponent<BlackBars>();
	}

	/// <summary>
	/// The regular ending's ship: its model cruises in, plays its horn, and leaves.
	/// </summary>
	private static GameObject Ship() {
		GameObject ship = Make("Ship");
		GameObject model = Make("ShipModel", ship);
		// CruiseIn is 8 seconds long, with PlayAudio at 0 and WaitAndLeave at 8, its very end. The
		// stub Animation still sends an event at a clip's end, because its last update counts
		// events up to the end time.
		Clips(model, Clip("CruiseIn", 8f, 0f, "PlayAudio", 8f, "WaitAndLeave"), Clip("CruiseOut", 8f));
		model.AddComponent<AudioSource>().clip = Asset<AudioClip>("Ship horn");
		model.AddComponent<AnimationHelper>();
		model.AddComponent<ShipManager>().waitDuration = 10f;
		// MakePrefab also removes ShipModel, since it takes children out of the level too.
		return EngineHost.MakePrefab(ship);
	}

	/// <summary>
	/// The special ending's ship, with its cockpit camera off until it flies out.
	/// </summary>
	private static GameObject AWing() {
		GameObject aWing = Make("AWing");
		// The A-Wing is placed 30 units along z.
		aWing.transform.position = new Vector3(0f, 0f, 30f);
		aWing.AddComponent<SpaceShip>().openCockpitSound = Asset<AudioClip>("Cockpit open");
		aWing.AddComponent<AudioSource>().clip = Asset<AudioClip>("AWing engine");
		// The cockpit opens over 1.5 seconds, with its sound at the start. AWingFlyOut sends both
		// EnableCockpitCameraComponents and PlaySound at 0 seconds, in that order.
		Clips(aWing, Clip("AWingOpenCockpit", 1.5f, 0f, "PlayOpenCockpitSound"), Clip("AWingCloseCockpit", 1.5f),
			Clip("AWingFlyOut", 10f, 0f, "EnableCockpitCameraComponents", 0f, "PlaySound"));
		GameObject cockpitCamera = Make("CockpitCamera", aWing);
		// All three cockpit parts start disabled, and Program.Look lists only enabled cameras, so
		// this camera stays out of that list meanwhile.
		cockpitCamera.AddComponent<Camera>().enabled = false;
		cockpitCamera.AddComponent<AudioListener>().enabled = false;
		cockpitCamera.AddComponent<GUILayer>().enabled = false;
		Make("Cockpit", aWing).AddComponent<SpaceShipCockpit>().cockpitCamera = cockpitCamera;
		return EngineHost.MakePrefab(aWing);
	}

	/// <summary>
	/// The endings' loading screen: it fades in, brings the loading animation, which reloads the
	/// game, and goes.
	/// </summary>
	private static GUITexture Loading() {
		GameObject loadingAnimation = Make("LoadingAnimation");
		loadingAnimation.AddComponent<GUITexture>().texture = Asset<Texture2D>("Loading");
		loadingAnimation.AddComponent<Reloader>();
		// Clips sets playAutomatically to false, so it is set back to true here. The spin then
		// starts from its Start once instantiated and, at 2 seconds, its end, sends ReloadGame.
		Clips(loadingAnimation, Clip("LoadingSpin", 2f, 2f, "ReloadGame")).playAutomatically = true;
		GameObject loading = Make("Loading");
		loading.AddComponent<GUITexture>().texture = Asset<Texture2D>("Black");
		// This Fader is the component type, not the Fader method above. Its loadGUI is the
		// GUITexture of the loading-animation prefab.
		loading.AddComponent<Fader>().loadGUI = EngineHost.MakePrefab(loadingAnimation).GetComponent<GUITexture>();
		// The fade lasts 1 second, with LoadAnim at 0.5 and DestroySelf at 1, again at the clip's
		// end.
		Clips(loading, Clip("LoadingFade", 1f, 0.5f, "LoadAnim", 1f, "DestroySelf")).playAutomatically = true;
		return EngineHost.MakePrefab(loading).GetComponent<GUITexture>();
	}

	private static GameObject Make(string name, GameObject parent = null) {
		GameObject go = new GameObject(name);
		// A null parent leaves a root object. A parent set here lets EngineHost.MakePrefab take
		// the children out of the level with it.
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	private static T Asset<T>(string name) where T : UnityEngine.Object, new() {
		// Each call gives a new object that has only a name, so two calls with the same name give
		// two different assets.
		return new T { name = name };
	}

	private static Texture2D[] Textures(string format, int first, int count) {
		// count is the number of textures, not the last index: Textures("Meter {0}", 0, 5) gives
		// Meter 0 to Meter 4.
		return Enumerable.Range(first, count).Select(i => Asset<Texture2D>(string.Format(format, i))).ToArray();
	}

	/// <summary>
	/// An animation clip, with its events given as pairs of a time and a function name.
	/// </summary>
	private static AnimationClip Clip(string name, float length, params object[] events) {
		AnimationClip clip = new AnimationClip { name = name, length = length };
		// Events come as time and name pairs: Clip("LoadingFade", 1f, 0.5f, "LoadAnim", 1f,
		// "DestroySelf") gives LoadAnim at 0.5 and DestroySelf at 1. Times must be float values,
		// because a boxed int or double fails the (float) cast. An odd count fails on events[i +
		// 1].
		for (int i = 0; i < events.Length; i += 2) {
			clip.AddEvent(new AnimationEvent { time = (float)events[i], functionName = (string)events[i + 1] });
		}
		return clip;
	}

	/// <summary>
	/// An Animation holding the clips, the first as its own clip, that plays only when told.
	/// </summary>
	private static Animation Clips(GameObject go, params AnimationClip[] clips) {
		Animation animation = go.AddComponent<Animation>();
		// At least one clip is needed, because clips[0] is read with no check; the first clip
		// becomes the default clip.
		animation.clip = clips[0];
		animation.playAutomatically = false;
		// Each clip is stored under its own name, which is what Play(name) looks up.
		foreach (AnimationClip clip in clips) animation.AddClip(clip, clip.name);
		return animation;
	}
}

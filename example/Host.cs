// The host's part, as the engine's player would do it: builds each of the six scenes in code (art and
// sound are blank), runs frames, plays the player's commands and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// One 0.2-second clip (8820 samples at 44100 Hz) made once for the whole process and shared by
	/// the menu's SoundManager and the car screen's Select_Car; Engine.reset does not touch it.
	/// </summary>
	static readonly AudioClip click = clip ("click", 0.2f);

	/// <summary>
	/// Loads scene 0 with PlayerPrefs from this file, and lets the first tenth of a second pass, in
	/// which GlobalGameObject loads its ads.
	/// </summary>
	public static void start (string prefsFile)
	{
		// Clears every object, the scene table and the log first, so a second start in the same
		// process begins from nothing.
		Engine.reset ();
		PlayerPrefs.open (prefsFile);
		Application.bundleIdentifier = "com.example.cardriving";
		// The array index is the build index that LoadLevel takes: 0 menu, 1 car choice, 2 mode
		// and weather, 3 control, 4 loading, 5 driving.
		Action[] builders = { menu, selectCar, selectModeAndWeather, selectControl, loading, driving };
		for (int i = 0; i < builders.Length; i++) {
			Engine.scenes [i] = builders [i];
		}
		// LoadLevel only records the index. The scene is built inside the next frame, after root
		// objects that are not kept are destroyed, so at least one frame must follow.
		Application.LoadLevel (0);
		// 0.1 s is five frames of 0.02 s. The first frame builds scene 0, and its scripts get
		// Start at the end of that same frame.
		run (0.1f);
	}

	/// <summary>
	/// click NAME, press NAME, release NAME, back, or wait SECONDS; then the screen, or a one-line error.
	/// </summary>
	public static string command (string line)
	{
		// Splitting into at most two parts keeps spaces inside the name, so "click Main Camera"
		// looks up "Main Camera"; spaces around the name are trimmed.
		string[] words = line.Trim ().Split (' ', 2);
		string name = words.Length > 1 ? words [1].Trim () : "";
		// Find gives the oldest active object of that name, so children of a hidden popup or panel
		// cannot be reached until it is shown; back and wait ignore the result.
		GameObject target = GameObject.Find (name);
		switch (words [0]) {
		case "click":
			Button button = target?.GetComponent<Button> ();
			if (button == null) {
				return "no button " + name + " on screen";
			}
			// Checked here so that a disabled button, such as Weather2 as built, gives a message;
			// OnPointerClick alone would silently do nothing.
			if (!button.enabled) {
				return name + " is disabled";
			}
			button.OnPointerClick (null);
			break;
		case "press":
		case "release":
			// The object's first component with a pointer-down handler takes the press, as Hold
			// does for Horn.
			IPointerDownHandler down = target?.GetComponent<IPointerDownHandler> ();
			if (down == null) {
				return "nothing to press called " + name + " on screen";
			}
			if (words [0] == "press") {
				down.OnPointerDown (null);
			} else {
				target.GetComponent<IPointerUpHandler> ().OnPointerUp (null);
			}
			break;
		case "back":
			// The flag makes Input.GetKeyDown(Escape) true during the Updates of the frame run
			// below, and that frame clears it, so scripts see one Back press.
			Engine.pressBack ();
			break;
		case "wait":
			if (!float.TryParse (name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
				return "wait needs a number of seconds";
			}
			// Wait returns after its own frames, without the extra frame that other commands run.
			run (seconds);
			return screen ();
		default:
			return "unknown command: " + line.Trim ();
		}
		// One frame after each action lets Updates, coroutines, any scene load the action asked
		// for, and new Start messages run before the screen is read.
		Engine.frame ();
		return screen ();
	}

	static void run (float seconds)
	{
		// The count is rounded to whole 0.02 s frames: 1 second is 50 frames, and 0.005 gives
		// 0.25, which rounds to 0 and runs none. The loop also stops once the game has quit.
		for (int i = 0; i < Math.Round (seconds / Engine.frameTime) && !Engine.quit; i++) {
			Engine.frame ();
		}
	}

	/// <summary>
	/// The scene, what each active object shows, the sky while driving, and what the stand-ins did
	/// since the last screen.
	/// </summary>
	public static string screen ()
	{
		StringBuilder text = new StringBuilder ("scene " + Engine.scene + "\n");
		// Only active objects are listed, in creation order, so hidden popups, panels and their
		// children do not appear.
		foreach (GameObject o in UnityEngine.Object.FindObjectsOfType<GameObject> ()) {
			List<string> shows = new List<string> ();
			if (o.GetComponent<Text> () is Text label) {
				shows.Add ("\"" + label.text + "\"");
			}
			if (o.GetComponent<Slider> () is Slider slider) {
				shows.Add (slider.value.ToString ("0.00", CultureInfo.InvariantCulture));
			}
			if (o.GetComponent<Image> () is Image image) {
				// An Image with no sprite shows just "sprite".
				shows.Add ("sprite " + image.sprite?.name);
			}
			if (o.GetComponent<Button> () is Button button) {
				// The object is active whenever it is listed, so "disabled" means the Button
				// component itself is switched off.
				shows.Add (button.enabled ? "button" : "button, disabled");
			}
			if (o.GetComponent<RCCUIController> () is RCCUIController touch) {
				shows.Add ("input " + touch.input.ToString ("0.00", CultureInfo.InvariantCulture));
			}
			if (o.GetComponent<RCCCarControllerV2> () is RCCCarControllerV2 car) {
				// The accelerometer flag wins over the steering-wheel flag; with both false the
				// car shows "buttons".
				shows.Add ((car.useAccelerometerForSteer ? "accelerometer" : car.steeringWheelControl ? "steering wheel" : "buttons") + ", headlights " + (car.headLightsOn ? "on" : "off"));
			}
			if (o.GetComponent<RCCCarCamera> () is RCCCarCamera follow) {
				// When the follow camera is off, the line gives the camera's local position
				// instead of a followed car.
				shows.Add (follow.enabled ? "following " + follow.playerCar?.name : "dashboard view at " + o.transform.localPosition);
			}
			// isPlaying holds for the clip's length in unscaled frame time, so the 0.2 s click
			// shows for about ten frames after it plays.
			if (o.GetComponent<AudioSource> () is AudioSource audio && audio.isPlaying) {
				shows.Add ("playing " + audio.clip.name);
			}
			text.Append ("  " + o.name + (shows.Count > 0 ? ": " + string.Join (", ", shows) : "") + "\n");
		}
		// Scene 5 is driving, whose builder names its two sky materials day and night.
		if (Engine.scene == 5) {
			text.Append ("  sky: " + RenderSettings.skybox?.name + "\n");
		}
		// Each logged event is printed once, because the log is emptied after it is read.
		foreach (string done in Engine.log) {
			text.Append ("  * " + done + "\n");
		}
		Engine.log.Clear ();
		return text.ToString ().TrimEnd ();
	}

	static void menu ()
	{
		make ("GlobalGameObject").AddComponent<GlobalGameObject> ();
		GameObject music = make ("MusicManager");
		music.AddComponent<AudioSource> ();
		// Two 30-second songs; a playing song shows for 1500 frames after it starts.
		music.AddComponent<MusicManager> ().songs = new[] { clip ("song1", 30), clip ("song2", 30) };
		GameObject sound = make ("SoundManager");
		sound.AddComponent<AudioSource> ();
		sound.AddComponent<SoundManager> ().soundToPlay = click;

		GameObject popups = make ("PopupManager");
		PopUpManager popUpManager = popups.AddComponent<PopUpManager> ();
		// The quit popup is built hidden, so the Menu added to it gets no Awake or OnEnable until
		// it is shown.
		popUpManager.applicationQuitPopup = make ("QuitPopup", popups, false);
		popUpManager.applicationQuitPopup.AddComponent<Menu> ();
		text ("QuitQuestion", popUpManager.applicationQuitPopup, "DO YOU WANT TO QUIT?");
		// Yes and No sit under the hidden popup, so click cannot reach them before it opens.
		button ("Yes", popUpManager.quitConfirmedClicked, popUpManager.applicationQuitPopup);
		button ("No", popUpManager.quitCancelledClicked, popUpManager.applicationQuitPopup);

		MenuUIManager ui = make ("UIManager").AddComponent<MenuUIManager> ();
		// Store is a hidden root; its title and close button are its children, so they show and
		// hide with it.
		ui.store = make ("Store", null, false);
		text ("StoreTitle", ui.store, "STORE");
		button ("CloseStore", ui.closeStoreClicked, ui.store);
		button ("Play", ui.playClicked);
		button ("MoreGames", ui.moreGamesClicked);
		button ("RateUs", ui.rateUsClicked);
		button ("GetCoins", ui.getCoinsClicked);
		// The kept MusicManager, as the scene's own one is removed on a second visit.
		button ("Music", () => GameObject.Find ("MusicManager").GetComponent<MusicManager> ().changeMusic ());
	}

	static void selectCar ()
	{
		GameObject scripts = make ("ScriptManager");
		Select_Car cars = scripts.AddComponent<Select_Car> ();
		SelectCarUIManager ui = make ("UIManager").AddComponent<SelectCarUIManager> ();
		// The UI manager is given the object, not the Select_Car component on it.
		ui.scriptManager = scripts;
		cars.clickSound = click;
		cars.coinsSound = clip ("coins", 0.5f);
		// Five cars, matching the five sprites car1 to car5 made below; Range(1, 5) yields five
		// numbers starting at 1.
		cars.maxCars = 5;
		cars.carImages = Enumerable.Range (1, 5).Select (n => new Sprite { name = "car" + n }).ToArray ();
		cars.carImageContainer = make ("CarImage").AddComponent<Image> ();
		cars.carImageContainer.sprite = cars.carImages [0];
		cars.ourCoins = text ("Coins");
		cars.availibility_Text = text ("Availability");
		cars.coinsToUpgrade = text ("Price");
		cars.brakesValue = make ("Brakes").AddComponent<Slider> ();
		cars.driftValue = make ("Drift").AddComponent<Slider> ();
		cars.handlingValue = make ("Handling").AddComponent<Slider> ();
		cars.speedValue = make ("Speed").AddComponent<Slider> ();
		cars.tyresValue = make ("Tyres").AddComponent<Slider> ();
		// The object, not the Button, is stored, and the label below is made its child, so the
		// label hides along with it.
		cars.purchaseButton = button ("Purchase", ui.carUnlockClicked).gameObject;
		cars.purchaseText = text ("PurchaseLabel", cars.purchaseButton);
		button ("Previous", ui.previousCarClicked);
		button ("Next", ui.nextCarClicked);
		button ("Play", ui.playClicked);
		button ("Back", ui.backClicked);
	}

	static void selectModeAndWeather ()
	{
		GameObject scripts = make ("ScriptManager");
		SelectWeather weathers = scripts.AddComponent<SelectWeather> ();
		scripts.AddComponent<SelectMode> ();
		GameObject ui = make ("UIManager");
		ModeUIManager mode = ui.AddComponent<ModeUIManager> ();
		// Two managers share one UIManager object: the Day and Night buttons call the first, and
		// the weather buttons call the second.
		SelectWeatherUIManager weather = ui.AddComponent<SelectWeatherUIManager> ();
		weather.scriptManager = scripts;
		weathers.coinsRequiredToUnlocked = 500;
		weathers.ourCoins = text ("Coins");
		button ("Day", () => mode.modeSelected (1));
		button ("Night", () => mode.modeSelected (2));
		button ("Weather1", () => weather.weatherClicked (1));
		weathers.weather2Button = button ("Weather2", () => weather.weatherClicked (2)).gameObject;
		weathers.weather3Button = button ("Weather3", () => weather.weatherClicked (3)).gameObject;
		// The two paid weathers start with their Button switched off, and click answers "is
		// disabled" for as long as they stay that way.
		weathers.weather2Button.GetComponent<Button> ().enabled = false;
		weathers.weather3Button.GetComponent<Button> ().enabled = false;
		weathers.purchaseButton_weather1 = button ("UnlockRainy", weather.rainyUnlockClicked).gameObject;
		weathers.purchaseButton_weather2 = button ("UnlockSnowy", weather.snowyUnlockClicked).gameObject;
		button ("Back", mode.backClicked);
	}

	static void selectControl ()
	{
		GameObject ui = make ("UIManager");
		SelectControlUIManager control = ui.AddComponent<SelectControlUIManager> ();
		ui.AddComponent<ControlSelection> ();
		// The button names give the numbers: 1 steering wheel, 2 buttons, 3 accelerometer.
		button ("SteeringWheel", () => control.controlSelected (1));
		button ("Buttons", () => control.controlSelected (2));
		button ("Accelerometer", () => control.controlSelected (3));
		button ("Back", control.backClicked);
	}

	static void loading ()
	{
		// Message is a separate root object, not a child of Loading.
		make ("Loading").AddComponent<Loading> ().messageText = text ("Message");
	}

	static void driving ()
	{
		GameObject scripts = make ("ScriptManager");
		MainGame game = scripts.AddComponent<MainGame> ();
		AudioClip horn = clip ("horn", 1);
		// Five hidden cars, each with a controller and an AudioSource holding the one shared
		// 1-second horn clip; as hidden objects, their components get no messages until shown.
		game.cars = Enumerable.Range (1, 5).Select (n => {
			GameObject car = make ("Car" + n, null, false);
			car.AddComponent<RCCCarControllerV2> ();
			car.AddComponent<AudioSource> ().clip = horn;
			return car;
		}).ToArray ();
		game.rainyWeather = make ("Rain", null, false);
		game.snowyWeather = make ("Snow", null, false);
		game.dayMode = new Material { name = "day" };
		game.nightMode = new Material { name = "night" };
		game.text_coins = text ("Coins");
		// The only Camera, so Camera.main, the first active Camera, returns this one.
		GameObject camera = make ("Main Camera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<RCCCarCamera> ();

		MainGameUIManager ui = make ("UIManager").AddComponent<MainGameUIManager> ();
		ui.scriptManager = scripts;
		// The pause panel is hidden; ControlText and the Resume, Replay, Home and Control buttons
		// are its children, so they appear only while it is shown.
		ui.pauseImage = make ("PausePanel", null, false);
		ui.controlText = text ("ControlText", ui.pauseImage);
		// One camera position per car: car n sits at height 1 + 0.1n, from 1.1 for the first car
		// to 1.5 for the fifth.
		ui.carDashboardCameraPositions = Enumerable.Range (1, 5).Select (n => new Vector3 (-0.3f, 1 + 0.1f * n, 0.2f)).ToArray ();

		GameObject dashboard = make ("Dashboard");
		dashboard.AddComponent<RCCDashboardInputs> ();
		RCCUIDashboardDisplay display = dashboard.AddComponent<RCCUIDashboardDisplay> ();
		display.RPMLabel = text ("RPM", dashboard);
		display.KMHLabel = text ("KMH", dashboard);
		display.GearLabel = text ("Gear", dashboard);
		foreach (string name in new[] { "Gas", "Brake", "Left", "Right" }) {
			make (name).AddComponent<RCCUIController> ();
		}

		// Horn reacts to press and release instead of a click: press runs hornClicked and release
		// runs hornRemoved.
		Hold hold = make ("Horn").AddComponent<Hold> ();
		hold.down = ui.hornClicked;
		hold.up = ui.hornRemoved;
		button ("HeadLight", ui.headLightClicked);
		button ("Camera", ui.cameraClicked);
		button ("Pause", ui.pauseClicked);
		button ("Resume", ui.resumeClicked, ui.pauseImage);
		button ("Replay", ui.replayClicked, ui.pauseImage);
		button ("Home", ui.homeClicked, ui.pauseImage);
		button ("Control", ui.controlClicked, ui.pauseImage);
	}

	/// <summary>
	/// A new object, under parent where one is given; a hidden one is hidden before its components
	/// are added, as a scene saved with it hidden would be.
	/// </summary>
	static GameObject make (string name, GameObject parent = null, bool active = true)
	{
		GameObject o = new GameObject (name);
		// With no parent the object is a root, and roots that are not kept are destroyed at the
		// next scene load.
		o.transform.SetParent (parent?.transform);
		// Hiding first means components added later get Awake and OnEnable only once the object is
		// shown; for a visible object this call changes nothing.
		o.SetActive (active);
		return o;
	}

	static Text text (string name, GameObject parent = null, string value = "")
	{
		Text label = make (name, parent).AddComponent<Text> ();
		label.text = value;
		return label;
	}

	static Button button (string name, Action onClick, GameObject parent = null)
	{
		Button button = make (name, parent).AddComponent<Button> ();
		button.onClick = onClick;
		return button;
	}

	/// <summary>
	/// The sample count is seconds times 44100 at 44100 Hz, so the length equals the seconds given:
	/// 0.5 gives 22050 samples and a length of 0.5.
	/// </summary>
	static AudioClip clip (string name, float seconds) => AudioClip.Create (name, (int)(seconds * 44100), 1, 44100, false);

	/// <summary>
	/// A button that acts when pressed and again when let go, as the horn's is.
	/// </summary>
	class Hold : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		public Action down;
		public Action up;

		public void OnPointerDown (PointerEventData eventData) => down ();

		public void OnPointerUp (PointerEventData eventData) => up ();
	}
}

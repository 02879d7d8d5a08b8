/*
 * Plays the game end to end through a text command host and checks what each command leaves
 * behind: the scene number, UI text, PlayerPrefs values and the lines the engine logs. Each test
 * gets its own temporary PlayerPrefs file and starts the game on it in the constructor. It then
 * sends commands such as click, press, release, back and wait. The tests share the static Host and
 * Engine state and one scene graph, so parallel runs are turned off for the assembly. Lookups go
 * by object name, so they always see the scene that is current at that moment.
 */
using System;
using System.IO;
using System.Linq;
using AppTrackerUnitySDK;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as example/ does, with its own PlayerPrefs file, and plays commands.
/// </summary>
public class GameTests : IDisposable
{
	/// <summary>
	/// Path.GetTempFileName creates an empty file with a unique name, and xUnit builds a new
	/// instance for every test, so no test reads prefs saved by another.
	/// </summary>
	readonly string prefs = Path.GetTempFileName ();

	/// <summary>
	/// The game's first start always runs on an empty prefs file. A test that calls Host.start
	/// again on the same file acts as a second run of the game.
	/// </summary>
	public GameTests () => Host.start (prefs);

	/// <summary>
	/// Runs after each test and deletes that test's prefs file.
	/// </summary>
	public void Dispose () => File.Delete (prefs);

	/// <summary>
	/// Commands run in the given order, and each one's output becomes one line of the result. A
	/// test can therefore use Contains to look for anything logged during the whole sequence.
	/// </summary>
	static string play (params string[] commands) => string.Join ("\n", commands.Select (Host.command));

	static T find<T> (string name) => GameObject.Find (name).GetComponent<T> ();

	static string text (string name) => find<Text> (name).text;

	/// <summary>
	/// A popup or panel counts as closed when GameObject.Find cannot see it by name.
	/// </summary>
	static bool shown (string name) => GameObject.Find (name) != null;

	// Car 2, day, clear weather and the given control, then the first frame of driving.
	static void drive (string control = "SteeringWheel") => play ("click Play", "click Next", "click Play", "click Day", "click " + control, "wait 0.02");

	/// <summary>
	/// Looked up again on every access, so after a scene change it refers to the Car2 in the new
	/// scene.
	/// </summary>
	static RCCCarControllerV2 car => find<RCCCarControllerV2> ("Car2");

	[Fact]
	public void firstStartSeedsDefaultsOnceAndTheyLastBetweenRuns ()
	{
		// These values were written by the constructor's first start on an empty file.
		Assert.Equal (100, PlayerPrefs.GetInt ("ourCoins"));
		Assert.Equal (3500, PlayerPrefs.GetInt ("coinsRequiredForCar_3"));
		Assert.True (PlayerPrefs.HasKey ("weather3Unlocked"));
		Assert.Equal (1, PlayerPrefs.GetInt ("car5unlocked"));
		PlayerPrefs.SetInt ("ourCoins", 7);
		play ("back", "click Yes");
		Assert.True (Engine.quit);

		// The second start on the same file keeps the 7 set above, so defaults are only written
		// when missing. A key the test never touched still holds its first-run value.
		Host.start (prefs);
		Assert.Equal (7, PlayerPrefs.GetInt ("ourCoins"));
		Assert.Equal (4750, PlayerPrefs.GetInt ("coinsRequiredForCar_4"));
	}

	[Fact]
	public void menuButtons ()
	{
		// Each play call returns only that button's output, so each assertion checks one button by
		// itself.
		Assert.Contains ("opened market://details?id=com.example.cardriving", play ("click RateUs"));
		Assert.Contains ("ad shown: Chartboost more apps at MainMenu", play ("click MoreGames"));
		string coins = play ("click GetCoins");
		Assert.Contains ("ad shown: Chartboost interstitial", coins);
		Assert.Contains ("ad shown: Unity Ads video", coins);
		Assert.True (shown ("Store"));
		play ("click CloseStore");
		Assert.False (shown ("Store"));
		play ("click Play");
		Assert.Equal (1, Engine.scene);
	}

	[Fact]
	public void backOnTheMenuAsksBeforeQuitting ()
	{
		play ("back");
		Assert.True (shown ("QuitPopup"));
		play ("click No");
		Assert.False (shown ("QuitPopup"));
		Assert.False (Engine.quit);
		// The first back opens the quit popup again, and the second back while it is open quits.
		play ("back", "back");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void adsAtStart ()
	{
		Assert.Contains ("ad shown: AdMob banner SmartBanner at Top", Engine.log);
		Assert.Contains ("didCacheInterstitial: LevelComplete", Engine.log);
		Assert.Contains ("didCacheRewardedVideo: GameScreen", Engine.log);
		Assert.Contains ("didCacheMoreApps at location: MainMenu", Engine.log);
		Assert.True (AppTrackerAndroid.isAdReady ("inapp") && AppTrackerAndroid.isAdReady ("video"));
	}

	[Fact]
	public void interstitialAndVideoAdsFallBackInOrder ()
	{
		// Between steps, the test shows each higher provider's ad directly so that it is no longer
		// ready. Interstitials must then fall from Chartboost to Leadbolt to AdMob to Unity Ads,
		// and videos from Chartboost rewarded video to Leadbolt video.
		GlobalGameObject ads = find<GlobalGameObject> ("GlobalGameObject");
		string next (Action show)
		{
			Engine.log.Clear ();
			show ();
			// Single fails on zero or on several matching lines, so each call must show exactly
			// one ad.
			return Engine.log.Single (l => l.StartsWith ("ad shown: "));
		}
		Assert.Equal ("ad shown: Chartboost interstitial at LevelComplete", next (ads.showInterstitialAd));
		Chartboost.showInterstitial (CBLocation.LevelComplete);
		Assert.Equal ("ad shown: Leadbolt inapp", next (ads.showInterstitialAd));
		Chartboost.showInterstitial (CBLocation.LevelComplete);
		AppTrackerAndroid.loadModule ("inapp");
		Assert.Equal ("ad shown: AdMob interstitial", next (ads.showInterstitialAd));
		Chartboost.showInterstitial (CBLocation.LevelComplete);
		AppTrackerAndroid.loadModule ("inapp");
		new InterstitialAd ("").Show ();
		Assert.Equal ("ad shown: Unity Ads video", next (ads.showInterstitialAd));
		Assert.Equal ("ad shown: Chartboost rewarded video at GameScreen", next (ads.showVideoAd));
		Chartboost.showRewardedVideo (CBLocation.GameScreen);
		Assert.Equal ("ad shown: Leadbolt video", next (ads.showVideoAd));
	}

	[Fact]
	public void carSelectBrowsesWithinTheCarsAndGoesBack ()
	{
		// Previous from the first car leaves the choice in place, so the following Next lands on
		// car2.
		play ("click Play", "click Previous", "click Next");
		Assert.Equal ("car2", find<Image> ("CarImage").sprite.name);
		Assert.Equal ("100", text ("Coins"));
		Assert.Equal ("FULLY UPGRADED", text ("Price"));
		// Four Nexts from car2 would pass car5 if unchecked. Ending on car4 after one Previous
		// shows that Next stops at car5.
		play ("click Next", "click Next", "click Next", "click Next", "click Previous");
		Assert.Equal ("car4", find<Image> ("CarImage").sprite.name);
		play ("click Back");
		Assert.Equal (0, Engine.scene);
		play ("click Play", "back");
		Assert.Equal (0, Engine.scene);
	}

	[Fact]
	public void carUnlockAndUpgradeTakeCoinsAndPlayNeedsAnUnlockedCar ()
	{
		PlayerPrefs.SetInt ("car3unlocked", 0);
		PlayerPrefs.SetInt ("car3upgraded", 0);
		PlayerPrefs.SetInt ("car4unlocked", 0);
		// 7500 coins pays for car 3's unlock (3500, leaving 4000) and its upgrade (3500, leaving
		// 500). That leaves too little for car 4.
		PlayerPrefs.SetInt ("ourCoins", 7500);
		play ("click Play", "click Next", "click Next");
		Assert.Equal ("LOCKED!", text ("Availability"));
		Assert.Equal ("3500 TO UNLOCK", text ("Price"));
		Assert.InRange (find<Slider> ("Speed").value, 0.3f, 1f);
		// Play on a locked car does nothing, so the scene stays at 1.
		play ("click Play");
		Assert.Equal (1, Engine.scene);

		play ("click Purchase");
		Assert.Equal ("4000", text ("Coins"));
		Assert.Equal ("AVAILABLE", text ("Availability"));
		Assert.Equal ("3500 TO UPGRADE", text ("Price"));
		Assert.Equal ("UPGRADE", text ("PurchaseLabel"));
		play ("click Purchase");
		Assert.Equal (500, PlayerPrefs.GetInt ("ourCoins"));
		Assert.Equal ("FULLY UPGRADED", text ("Price"));
		Assert.False (shown ("Purchase"));
		Assert.Equal (1f, find<Slider> ("Speed").value);

		// With 500 coins, Purchase on the locked car 4 changes neither the coins nor its unlocked
		// flag.
		play ("click Next", "click Purchase");
		Assert.Equal ("LOCKED!", text ("Availability"));
		Assert.Equal ("500", text ("Coins"));
		Assert.Equal (0, PlayerPrefs.GetInt ("car4unlocked"));
		play ("click Previous", "click Play");
		// The scenes run as 0 menu, 1 car select, 2 mode and weather, 3 control, 4 loading, 5
		// driving. Play on the unlocked car 3 moves on and stores it as selected.
		Assert.Equal (2, Engine.scene);
		Assert.Equal (3, PlayerPrefs.GetInt ("carSelected"));
	}

	[Fact]
	public void modeIsStoredAndBackGoesToCarSelect ()
	{
		play ("click Play", "click Play", "click Night");
		Assert.Equal (2, PlayerPrefs.GetInt ("modeSelected"));
		Assert.Equal (3, Engine.scene);
		// Back steps one scene down each time: from 3 to 2 with the Back button, then from 2 to 1
		// with the hardware back.
		play ("click Back", "back");
		Assert.Equal (1, Engine.scene);
		play ("click Play", "click Back");
		Assert.Equal (1, Engine.scene);
	}

	[Fact]
	public void weatherUnlockTakesThePriceAndStaysUnlocked ()
	{
		// 600 coins covers rainy (leaving 100) but not snowy. After the failed snowy purchase, its
		// button stays disabled and the coins are unchanged.
		PlayerPrefs.SetInt ("ourCoins", 600);
		play ("click Play", "click Play");
		// A disabled weather button only logs that it is disabled and stays in scene 2.
		Assert.Equal ("Weather2 is disabled", play ("click Weather2"));
		play ("click UnlockRainy");
		Assert.Equal ("100", text ("Coins"));
		Assert.False (shown ("UnlockRainy"));
		play ("click UnlockSnowy");
		Assert.Equal (0, PlayerPrefs.GetInt ("weather3Unlocked"));
		Assert.False (find<Button> ("Weather3").enabled);
		Assert.Equal (100, PlayerPrefs.GetInt ("ourCoins"));

		play ("click Weather2");
		Assert.Equal (2, PlayerPrefs.GetInt ("weatherSelected"));
		Assert.Equal (3, Engine.scene);
		// After returning to scene 2, rainy is still unlocked, so its button is enabled and the
		// unlock button stays hidden.
		play ("click Back");
		Assert.True (find<Button> ("Weather2").enabled);
		Assert.False (shown ("UnlockRainy"));
	}

	[Fact]
	public void controlIsStoredAndBackGoesToModeSelect ()
	{
		play ("click Play", "click Play", "click Day", "click Back");
		Assert.Equal (2, Engine.scene);
		play ("click Day", "back");
		Assert.Equal (2, Engine.scene);
		play ("click Day", "click Accelerometer");
		Assert.Equal (3, PlayerPrefs.GetInt ("controlSelected"));
		Assert.Equal (4, Engine.scene);
	}

	[Fact]
	public void loadingShowsATipAndAnInterstitialThenDrives ()
	{
		string loading = play ("click Play", "click Play", "click Day", "click SteeringWheel");
		Assert.Equal (4, Engine.scene);
		Assert.NotEmpty (text ("Message"));
		// The split keeps only the text after the last "scene 4", so the ad must be shown after
		// loading starts.
		Assert.Contains ("ad shown: Chartboost interstitial", loading.Split ("scene 4").Last ());
		play ("wait 0.02");
		Assert.Equal (5, Engine.scene);
	}

	[Fact]
	public void drivingAppliesTheChoicesAndPaysCoins ()
	{
		PlayerPrefs.SetInt ("ourCoins", 600);
		// The path picks car 2, unlocks and picks rainy, goes back, then picks night and the
		// steering wheel. The drive turns the 100 coins left after the unlock into 102.
		play ("click Play", "click Next", "click Play", "click UnlockRainy", "click Weather2", "click Back", "click Night", "click SteeringWheel", "wait 4");
		Assert.Equal (5, Engine.scene);
		Assert.False (shown ("Car1"));
		Assert.Same (GameObject.Find ("Car2").transform, find<RCCCarCamera> ("Main Camera").playerCar);
		Assert.True (shown ("Rain"));
		Assert.False (shown ("Snow"));
		Assert.Equal ("night", RenderSettings.skybox.name);
		Assert.True (car.steeringWheelControl);
		Assert.False (car.useAccelerometerForSteer);
		Assert.Equal ("102", text ("Coins"));
		// The coins earned while driving are written to the prefs file, not only kept in memory.
		Assert.Contains ("ourCoins=102", File.ReadAllText (prefs));
	}

	[Fact]
	public void hornHeadlightsAndDashboardCamera ()
	{
		drive ();
		play ("press Horn");
		Assert.True (car.GetComponent<AudioSource> ().isPlaying);
		play ("release Horn");
		Assert.False (car.GetComponent<AudioSource> ().isPlaying);
		play ("click HeadLight");
		Assert.True (car.headLightsOn);
		play ("click HeadLight", "click Camera");
		Assert.False (car.headLightsOn);
		Assert.False (find<RCCCarCamera> ("Main Camera").enabled);
		// The Camera button disables the follow camera and puts the camera at dashboard position
		// 1.
		Assert.Equal (find<MainGameUIManager> ("UIManager").carDashboardCameraPositions [1], find<Transform> ("Main Camera").localPosition);
		play ("click Camera");
		Assert.True (find<RCCCarCamera> ("Main Camera").enabled);
	}

	[Fact]
	public void backPausesWithNoCoinsUntilResumed ()
	{
		drive ();
		string paused = play ("back");
		Assert.True (shown ("PausePanel"));
		Assert.Equal ("CONTROL: STEERING WHEEL", text ("ControlText"));
		Assert.Contains ("ad shown: Unity Ads video", paused);
		// Four seconds on the pause panel earn nothing. Three seconds after Resume, the coins
		// reach 102.
		play ("wait 4");
		Assert.Equal ("100", text ("Coins"));
		play ("click Resume");
		Assert.False (shown ("PausePanel"));
		play ("wait 3");
		Assert.Equal ("102", text ("Coins"));
	}

	[Fact]
	public void controlCyclesAndSetsTheCar ()
	{
		drive ();
		play ("click Pause", "click Control");
		Assert.Equal ("CONTROL: BUTTONS", text ("ControlText"));
		// From the steering wheel, Control cycles to buttons (stored as 2), then the
		// accelerometer, then back to the steering wheel. Each step sets the car's two steering
		// flags to match.
		Assert.Equal (2, PlayerPrefs.GetInt ("controlSelected"));
		Assert.False (car.steeringWheelControl || car.useAccelerometerForSteer);
		play ("click Control");
		Assert.True (car.useAccelerometerForSteer);
		Assert.False (car.steeringWheelControl);
		play ("click Control");
		Assert.Equal ("CONTROL: STEERING WHEEL", text ("ControlText"));
		Assert.True (car.steeringWheelControl);
		Assert.False (car.useAccelerometerForSteer);
	}

	[Fact]
	public void oneMusicPlayerPausedWhileDrivingAndBackOnAtHome ()
	{
		AudioSource music = find<AudioSource> ("MusicManager");
		Assert.Equal ("song1", music.clip.name);
		play ("click Music");
		Assert.Equal ("song2", music.clip.name);
		play ("wait 31");
		Assert.True (music.isPlaying);
		drive ();
		Assert.False (music.isPlaying);
		// Replay reloads the driving scene. Its coin count starts again from the stored 100 and
		// reaches 102 after 3.1 seconds.
		play ("click Pause", "click Replay", "wait 3.1");
		Assert.Equal (5, Engine.scene);
		Assert.Equal ("102", text ("Coins"));
		play ("click Pause", "click Home");
		Assert.Equal (0, Engine.scene);
		Assert.True (music.isPlaying);
		// After returning home, exactly one MusicManager exists and it plays again.
		Assert.Single (UnityEngine.Object.FindObjectsOfType<MusicManager> ());
		// The menu's own copies go whole, so a lookup by name can only find the kept ones.
		foreach (string kept in new[] { "GlobalGameObject", "MusicManager", "SoundManager" }) {
			Assert.Single (UnityEngine.Object.FindObjectsOfType<GameObject> (), o => o.name == kept);
		}
	}

	[Fact]
	public void buttonsClickAndAPurchaseSoundsCoins ()
	{
		// Clearing car 1's upgrade gives Purchase something to buy with the 2000 coins, which
		// produces the coins sound.
		PlayerPrefs.SetInt ("car1upgraded", 0);
		PlayerPrefs.SetInt ("ourCoins", 2000);
		Assert.Contains ("sound click", play ("click Play"));
		Assert.Contains ("sound coins", play ("click Purchase"));
		Assert.Contains ("sound click", play ("click Next"));
	}

	[Fact]
	public void touchControlsRiseWhileHeldAndFallWhenLetGo ()
	{
		drive ();
		play ("press Gas", "wait 0.2");
		// Held for 0.2 s, the input has risen to between 0.5 and 0.7. It reaches 1 after another
		// 0.5 s and drops to 0 within 0.5 s of release.
		Assert.InRange (find<RCCUIController> ("Gas").input, 0.5f, 0.7f);
		play ("wait 0.5");
		Assert.Equal (1f, find<RCCUIController> ("Gas").input);
		play ("release Gas", "wait 0.5");
		Assert.Equal (0f, find<RCCUIController> ("Gas").input);
	}

	[Fact]
	public void dashboardShowsRpmSpeedAndGear ()
	{
		drive ();
		RCCDashboardInputs inputs = find<RCCDashboardInputs> ("Dashboard");
		inputs.RPM = 3200.4f;
		inputs.KMH = 87.6f;
		inputs.Gear = 2;
		play ("wait 0.02");
		// RPM and speed are rounded to whole numbers (3200.4 gives 3200, 87.6 gives 88). The gear
		// is shown one higher than stored (2 gives "3"), and -1 shows as "R".
		Assert.Equal (new[] { "3200", "88", "3" }, new[] { text ("RPM"), text ("KMH"), text ("Gear") });
		inputs.Gear = -1;
		play ("wait 0.02");
		Assert.Equal ("R", text ("Gear"));
	}
}

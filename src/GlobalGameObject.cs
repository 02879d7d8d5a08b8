/*
 * Keeps one persistent object that seeds first-run save data and drives the ad networks called
 * here: Google Mobile Ads banner and interstitial, Chartboost, Leadbolt's AppTracker and Unity
 * Ads. Awake keeps only the first instance. Start then seeds PlayerPrefs, requests the banner,
 * starts the caching coroutine and marks the object DontDestroyOnLoad so later scenes can find it
 * by name. The show methods try networks in a fixed order and re-cache whatever they just showed,
 * falling back to video when no interstitial is ready. Chartboost's static events are hooked in
 * OnEnable and unhooked in OnDisable; their handlers only log, and the should* ones also return
 * true.
 */
using System;
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using ChartboostSDK;
using AppTrackerUnitySDK;
using UnityEngine.Advertisements;

public class GlobalGameObject : MonoBehaviour
{

	public GameObject chartboostVideoSender;
	/// <summary>
	/// Assigned only by loadAdmobInterstitial, first from the loadAds coroutine; each load replaces
	/// it with a new ad object.
	/// </summary>
	InterstitialAd interstitial;
	/// <summary>
	/// Set by showAdmobBanner, which replaces the reference on every call.
	/// </summary>
	BannerView bannerView;
	/********************
	 *  COMMON CONTROLS *
	 ********************/
	[HideInInspector]
	public bool isInStore;

	/***********************
	 *  iOS CONTROLS START *
	 ***********************/
	[Header ("iOS Settings")]
	public bool DalsaZo;
	public bool TaldeTro;
	public string IOSAppID;
	public string AdmobIOSBannerID;
	public string AdmobIOSInterstitialID;
	public string leadboltIOSId;
	public string UnityAdsIOSId;

	/*********************
	 *  IOS CONTROLS END *
	 *********************/


	/***************************
	 *  ANDROID CONTROLS START *
	 **************************/
	[Header ("Android Settings")]
	public bool BraviTix;
	public bool PritaVan;
	public string InappAPI;
	public string AdmobAndroidBannerID;
	public string AdmobAndroidInterstitialID;
	/// <summary>
	/// Passed to the Leadbolt session start in Start.
	/// </summary>
	public string LeadboltAndroidID;
	/// <summary>
	/// Used as the Unity Ads game ID, and only where Unity Ads is supported.
	/// </summary>
	public string UnityAndroidID;

	/*************************
	 * ANDROID CONTROLS END *
	 ************************/
	private static GlobalGameObject instance = null;

	void Awake ()
	{
		// Only the first instance is kept. A duplicate is destroyed with its GameObject, so a
		// lookup by name finds the kept one.
		if (instance != null) {
			Destroy (gameObject);
		} else {
			instance = this;
		}
	}

	void Start ()
	{
		// The first coin-price key acts as a first-run marker. All defaults are written only when
		// it is missing, so existing saves keep their values and changing these numbers affects
		// new installs only.
		if (PlayerPrefs.HasKey ("coinsRequiredForCar_1")) {
		} else {
			PlayerPrefs.SetInt ("coinsRequiredForCar_1", 1500);
			PlayerPrefs.SetInt ("coinsRequiredForCar_2", 2500);
			PlayerPrefs.SetInt ("coinsRequiredForCar_3", 3500);
			PlayerPrefs.SetInt ("coinsRequiredForCar_4", 4750);
			PlayerPrefs.SetInt ("coinsRequiredForCar_5", 3000);
			PlayerPrefs.SetInt ("ourCoins", 100);
			PlayerPrefs.SetInt ("weather2Unlocked", 0);
			PlayerPrefs.SetInt ("weather3Unlocked", 0);

			// Every car's unlocked and upgraded flag starts at 1. SelectCarUIManager.playClicked
			// treats an unlocked flag of 0 as locked, so with these defaults any car can be
			// played.
			PlayerPrefs.SetInt ("car1unlocked", 1);
			PlayerPrefs.SetInt ("car2unlocked", 1);
			PlayerPrefs.SetInt ("car3unlocked", 1);
			PlayerPrefs.SetInt ("car4unlocked", 1);
			PlayerPrefs.SetInt ("car5unlocked", 1);
          
			PlayerPrefs.SetInt ("car1upgraded", 1);
			PlayerPrefs.SetInt ("car2upgraded", 1);
			PlayerPrefs.SetInt ("car3upgraded", 1);
			PlayerPrefs.SetInt ("car4upgraded", 1);
			PlayerPrefs.SetInt ("car5upgraded", 1);
		}
		isInStore = false;
	

		// The banner is requested at once with the Android ad unit ID, in smart-banner size at the
		// top of the screen.
		showAdmobBanner ();

		// Interstitial and video caching happens later in loadAds, and interstitial stays
		// unassigned until then.
		StartCoroutine (loadAds ());

		// More-apps content is cached at MainMenu, the location showMoreApps checks.
		Chartboost.cacheMoreApps (CBLocation.MainMenu);
		// Both the Leadbolt session and Unity Ads use the Android IDs.
		AppTrackerAndroid.startSession (LeadboltAndroidID);
		if (Advertisement.isSupported) {
			Advertisement.Initialize (UnityAndroidID);
		}

		// Keeps this object through scene loads; Loading and MenuUIManager reach it with
		// GameObject.Find by name.
		DontDestroyOnLoad (gameObject);
	}

	IEnumerator loadAds ()
	{
		// After a 0.03-second wait, each network's interstitial or video is requested in turn.
		yield return new WaitForSeconds (0.03f);
		loadChartboostInterstitial ();

		loadAdmobInterstitial ();


		loadLeadboltInterstitial ();
		loadLeadboltVideo ();
		loadChartboostVideo ();  

	}

	void OnDestroy ()
	{
		// Only the kept instance clears the static field. Destroying a duplicate leaves the
		// registered one in place, and a later instance can register once this one is gone.
		if (instance == this) {
			instance = null;
		}
	}

	public void showVideoAd ()
	{
		// The priority is Unity Ads, then Chartboost rewarded video at GameScreen, then Leadbolt.
		// If none is ready nothing shows, but a Leadbolt video is still queued for caching.
		if (isUnityAdsVideoAvailable ()) {  
			showUnityAdsVideo ();
		} else if (Chartboost.hasRewardedVideo (CBLocation.GameScreen)) {
			Chartboost.showRewardedVideo (CBLocation.GameScreen);
			// The next Chartboost video is cached right after showing one.
			loadChartboostVideo ();
		} else {
			// loadModule displays the Leadbolt video only when isAdReady reports one cached;
			// loadLeadboltVideo then requests another either way.
			if (AppTrackerAndroid.isAdReady ("video")) {
				AppTrackerAndroid.loadModule ("video");
			}
			loadLeadboltVideo ();
		}
	}

	public void showInterstitialAd ()
	{
		// The order is Chartboost at LevelComplete, then the Leadbolt inapp module, then AdMob,
		// and otherwise showVideoAd. For example, with nothing from Chartboost or Leadbolt but a
		// loaded AdMob ad, that ad shows and loadAdmobInterstitial starts a fresh request.
		if (Chartboost.hasInterstitial (CBLocation.LevelComplete)) {
			Chartboost.showInterstitial (CBLocation.LevelComplete);
			loadChartboostInterstitial ();
		} else if (AppTrackerAndroid.isAdReady ("inapp")) {
			AppTrackerAndroid.loadModule ("inapp");
			loadLeadboltInterstitial ();
		} else if (interstitial.IsLoaded ()) {
			interstitial.Show ();
			loadAdmobInterstitial ();
		} else {
			showVideoAd ();
		}
       
	}

	public void showMoreApps ()
	{
		// Falls back to a video only when Chartboost or Leadbolt reports one ready. showVideoAd
		// still checks Unity Ads first, so that video may come from Unity Ads instead.
		if (Chartboost.hasMoreApps (CBLocation.MainMenu)) {
			Chartboost.showMoreApps (CBLocation.MainMenu);
		} else if (_isChartboostHasRewardedVideo () || isLeadboltVideoAvailable ()) {
			showVideoAd ();
		} else {
			// With nothing to show, a fixed store web page is opened.
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Developer");
		}
	}

	public void showRateUs ()
	{
		// The market: scheme plus this build's bundle identifier opens the app's own listing in
		// the Android store app.
		Application.OpenURL ("market://details?id=" + Application.bundleIdentifier);
	}

	public void showAdmobBanner ()
	{
		string adUnitId = AdmobAndroidBannerID;
		bannerView = new BannerView (adUnitId, AdSize.SmartBanner, AdPosition.Top);
		AdRequest request = new AdRequest.Builder ().Build ();
		bannerView.LoadAd (request);
	}

	public void loadAdmobInterstitial ()
	{
		string adUnitId = AdmobAndroidInterstitialID;
		// A new ad object is made on each call, so the show paths call this right after Show to
		// have the next one loading.
		interstitial = new InterstitialAd (adUnitId);
		AdRequest request = new AdRequest.Builder ().Build ();
		interstitial.LoadAd (request);
	}

	public void showAdmobInterstitial ()
	{
		// Does nothing when no ad is loaded; unlike showInterstitialAd, it has no fallback.
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
			loadAdmobInterstitial ();
		}
	}

	public bool isUnityAdsVideoAvailable ()
	{
		// IsReady with no argument checks the default placement.
		if (Advertisement.IsReady ()) {
			return true;
		}
		return false;
	}

	public void showUnityAdsVideo ()
	{
		Advertisement.Show ();
	}
  
	public void loadLeadboltInterstitial ()
	{
		// Caches the inapp module that showInterstitialAd checks with isAdReady.
		AppTrackerAndroid.loadModuleToCache ("inapp");
	}

	/****************
	 *  LEADBOLT ADS*
	 ****************/

	public void loadLeadboltVideo ()
	{
		// Caches the video module that showVideoAd and isLeadboltVideoAvailable check.
		AppTrackerAndroid.loadModuleToCache ("video");
	}

	public bool isLeadboltVideoAvailable ()
	{
		if (AppTrackerAndroid.isAdReady ("video")) {
			return true;
		}
		return false;
	}

	/****************
	 *  CHARTBOOST  *
	 ****************/

	public void loadChartboostInterstitial ()
	{
		// Uses the same LevelComplete location that showInterstitialAd queries, so hasInterstitial
		// sees this cached ad.
		Chartboost.cacheInterstitial (CBLocation.LevelComplete);
	}

	public bool _isChartboostHasRewardedVideo ()
	{
		if (Chartboost.hasRewardedVideo (CBLocation.GameScreen)) {
			return true;
		}
		return false;
	}

	public void loadChartboostVideo ()
	{
		// Uses GameScreen, the location that showVideoAd and _isChartboostHasRewardedVideo query.
		Chartboost.cacheRewardedVideo (CBLocation.GameScreen);
	}

	/// <summary>
	/// Chartboost's events are static, so OnDisable removes every handler added here. A handler
	/// left attached would keep this component reachable from those events after it is disabled or
	/// destroyed.
	/// </summary>
	void OnEnable ()
	{
		// Listen to all impression-related events
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial += didDismissInterstitial;
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didClickInterstitial += didClickInterstitial;
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;

		// Listen to all more apps specific events
		Chartboost.didFailToLoadMoreApps += didFailToLoadMoreApps;
		Chartboost.didDismissMoreApps += didDismissMoreApps;
		Chartboost.didCloseMoreApps += didCloseMoreApps;
		Chartboost.didClickMoreApps += didClickMoreApps;
		Chartboost.didCacheMoreApps += didCacheMoreApps;
		Chartboost.shouldDisplayMoreApps += shouldDisplayMoreApps;
		Chartboost.didDisplayMoreApps += didDisplayMoreApps;

		// Listen to all rewarded video specific events
		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
		Chartboost.didClickRewardedVideo += didClickRewardedVideo;
		Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
		Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;

		// Listen to all in-plays
		Chartboost.didCacheInPlay += didCacheInPlay;
		Chartboost.didFailToLoadInPlay += didFailToLoadInPlay;

		// Others
		Chartboost.didPauseClickForConfirmation += didPauseClickForConfirmation;
		Chartboost.willDisplayVideo += willDisplayVideo;
	}

	void OnDisable ()
	{
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial -= didDismissInterstitial;
		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.didClickInterstitial -= didClickInterstitial;
		Chartboost.didCacheInterstitial -= didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial -= shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;

		Chartboost.didFailToLoadMoreApps -= didFailToLoadMoreApps;
		Chartboost.didDismissMoreApps -= didDismissMoreApps;
		Chartboost.didCloseMoreApps -= didCloseMoreApps;
		Chartboost.didClickMoreApps -= didClickMoreApps;
		Chartboost.didCacheMoreApps -= didCacheMoreApps;
		Chartboost.shouldDisplayMoreApps -= shouldDisplayMoreApps;
		Chartboost.didDisplayMoreApps -= didDisplayMoreApps;

		Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
		Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
		Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
		Chartboost.shouldDisplayRewardedVideo -= shouldDisplayRewardedVideo;
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;

		Chartboost.didCacheInPlay -= didCacheInPlay;
		Chartboost.didFailToLoadInPlay -= didFailToLoadInPlay;

		Chartboost.didPauseClickForConfirmation -= didPauseClickForConfirmation;
		Chartboost.willDisplayVideo -= willDisplayVideo;
	}

	/// <summary>
	/// Each Chartboost handler below only writes to the Unity log and changes no game state.
	/// </summary>
	void didFailToLoadInterstitial (CBLocation location, CBImpressionError error)
	{
		Debug.Log (String.Format ("didFailToLoadInterstitial: {0} at location {1}", error, location));
	}

	void didDismissInterstitial (CBLocation location)
	{
		Debug.Log ("didDismissInterstitial: " + location);
	}

	void didCloseInterstitial (CBLocation location)
	{
		Debug.Log ("didCloseInterstitial: " + location);
	}

	void didClickInterstitial (CBLocation location)
	{
		Debug.Log ("didClickInterstitial: " + location);
	}

	void didCacheInterstitial (CBLocation location)
	{
		Debug.Log ("didCacheInterstitial: " + location);
	}

	bool shouldDisplayInterstitial (CBLocation location)
	{
		Debug.Log ("shouldDisplayInterstitial: " + location);
		// Returning true lets Chartboost show the interstitial.
		return true;
	}

	void didDisplayInterstitial (CBLocation location)
	{
		Debug.Log ("didDisplayInterstitial: " + location);
	}

	// More Apps Delegate callbacks

	void didFailToLoadMoreApps (CBLocation location, CBImpressionError error)
	{
		Debug.Log (String.Format ("didFailToLoadMoreApps: {0} at location: {1}", error, location));
	}

	void didDismissMoreApps (CBLocation location)
	{
		Debug.Log (String.Format ("didDismissMoreApps at location: {0}", location));
	}

	void didCloseMoreApps (CBLocation location)
	{
		Debug.Log (String.Format ("didCloseMoreApps at location: {0}", location));
	}

	void didClickMoreApps (CBLocation location)
	{
		Debug.Log (String.Format ("didClickMoreApps at location: {0}", location));
	}

	void didCacheMoreApps (CBLocation location)
	{
		Debug.Log (String.Format ("didCacheMoreApps at location: {0}", location));
	}

	bool shouldDisplayMoreApps (CBLocation location)
	{
		Debug.Log (String.Format ("shouldDisplayMoreApps at location: {0}", location));
		// Returning true lets Chartboost show the more-apps page.
		return true;
	}

	void didDisplayMoreApps (CBLocation location)
	{
		Debug.Log ("didDisplayMoreApps: " + location);
	}

	// Rewarded Video Delegate callbacks

	void didFailToLoadRewardedVideo (CBLocation location, CBImpressionError error)
	{
		Debug.Log (String.Format ("didFailToLoadRewardedVideo: {0} at location {1}", error, location));
	}

	void didDismissRewardedVideo (CBLocation location)
	{
		Debug.Log ("didDismissRewardedVideo: " + location);
	}

	void didCloseRewardedVideo (CBLocation location)
	{
		Debug.Log ("didCloseRewardedVideo: " + location);
	}

	void didClickRewardedVideo (CBLocation location)
	{
		Debug.Log ("didClickRewardedVideo: " + location);
	}

	void didCacheRewardedVideo (CBLocation location)
	{
		Debug.Log ("didCacheRewardedVideo: " + location);
	}

	bool shouldDisplayRewardedVideo (CBLocation location)
	{
		Debug.Log ("shouldDisplayRewardedVideo: " + location);
		// Returning true lets Chartboost show the rewarded video.
		return true;
	}

	void didCompleteRewardedVideo (CBLocation location, int reward)
	{
		// The reward is only logged; no coins or PlayerPrefs change here.
		Debug.Log (String.Format ("didCompleteRewardedVideo: reward {0} at location {1}", reward, location));
	}

	void didDisplayRewardedVideo (CBLocation location)
	{
		Debug.Log ("didDisplayRewardedVideo: " + location);
	}

	void didCacheInPlay (CBLocation location)
	{
		Debug.Log ("didCacheInPlay called: " + location);
	}

	void didFailToLoadInPlay (CBLocation location, CBImpressionError error)
	{
		Debug.Log (String.Format ("didFailToLoadInPlay: {0} at location: {1}", error, location));
	}

	void didPauseClickForConfirmation ()
	{
		Debug.Log ("didPauseClickForConfirmation called");
	}

	void willDisplayVideo (CBLocation location)
	{
		Debug.Log ("willDisplayVideo: " + location);
	}
}

// Stand-ins for the four ad SDKs (AdMob, Chartboost, Leadbolt's AppTracker and Unity Ads), not the SDKs:
// per network, an ad type and location is ready once cached or loaded, and showing a ready ad logs
// what was shown and uses it up. No ids are checked and nothing leaves the machine. Written for this
// project from what its scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

static class AdCache
{
	internal static readonly HashSet<string> ready = new HashSet<string> ();

	internal static bool show (string ad)
	{
		if (!ready.Remove (ad)) {
			return false;
		}
		Engine.log.Add ("ad shown: " + ad);
		return true;
	}
}

namespace GoogleMobileAds.Api
{
	public enum AdSize
	{
		SmartBanner
	}

	public enum AdPosition
	{
		Top
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () => new AdRequest ();
		}
	}

	public class BannerView
	{
		readonly string placement;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position)
		{
			placement = adSize + " at " + position;
		}

		/// <summary>
		/// Logs the banner as shown at once, without checking the id or the request; the real
		/// BannerView requests an ad over the network and shows it only when one arrives.
		/// </summary>
		public void LoadAd (AdRequest request) => Engine.log.Add ("ad shown: AdMob banner " + placement);
	}

	public class InterstitialAd
	{
		const string ad = "AdMob interstitial";

		public InterstitialAd (string adUnitId)
		{
		}

		public void LoadAd (AdRequest request) => AdCache.ready.Add (ad);

		public bool IsLoaded () => AdCache.ready.Contains (ad);

		public void Show () => AdCache.show (ad);
	}
}

namespace ChartboostSDK
{
	public enum CBLocation
	{
		MainMenu,
		GameScreen,
		LevelComplete
	}

	public enum CBImpressionError
	{
		Internal,
		NoAdFound
	}

	/// <summary>
	/// Raises its didCache and didDisplay events when an ad is cached or shown.
	/// </summary>
	public static class Chartboost
	{
		/// <summary>
		/// None of these failure events is ever raised here, while the real Chartboost SDK raises
		/// them when an ad fails to load.
		/// </summary>
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadMoreApps, didFailToLoadRewardedVideo, didFailToLoadInPlay;
		public static event Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didClickInterstitial, didCacheInterstitial, didDisplayInterstitial;
		public static event Action<CBLocation> didDismissMoreApps, didCloseMoreApps, didClickMoreApps, didCacheMoreApps, didDisplayMoreApps;
		public static event Action<CBLocation> didDismissRewardedVideo, didCloseRewardedVideo, didClickRewardedVideo, didCacheRewardedVideo, didDisplayRewardedVideo;
		public static event Action<CBLocation> didCacheInPlay, willDisplayVideo;
		public static event Func<CBLocation, bool> shouldDisplayInterstitial, shouldDisplayMoreApps, shouldDisplayRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action didPauseClickForConfirmation;

		public static void cacheInterstitial (CBLocation location) => cache ("interstitial", location, didCacheInterstitial);

		public static bool hasInterstitial (CBLocation location) => AdCache.ready.Contains (ad ("interstitial", location));

		public static void showInterstitial (CBLocation location) => show ("interstitial", location, didDisplayInterstitial);

		public static void cacheMoreApps (CBLocation location) => cache ("more apps", location, didCacheMoreApps);

		public static bool hasMoreApps (CBLocation location) => AdCache.ready.Contains (ad ("more apps", location));

		public static void showMoreApps (CBLocation location) => show ("more apps", location, didDisplayMoreApps);

		public static void cacheRewardedVideo (CBLocation location) => cache ("rewarded video", location, didCacheRewardedVideo);

		public static bool hasRewardedVideo (CBLocation location) => AdCache.ready.Contains (ad ("rewarded video", location));

		public static void showRewardedVideo (CBLocation location) => show ("rewarded video", location, didDisplayRewardedVideo);

		static string ad (string type, CBLocation location) => "Chartboost " + type + " at " + location;

		static void cache (string type, CBLocation location, Action<CBLocation> didCache)
		{
			AdCache.ready.Add (ad (type, location));
			didCache?.Invoke (location);
		}

		static void show (string type, CBLocation location, Action<CBLocation> didDisplay)
		{
			if (AdCache.show (ad (type, location))) {
				didDisplay?.Invoke (location);
			}
		}
	}
}

namespace AppTrackerUnitySDK
{
	public static class AppTrackerAndroid
	{
		public static void startSession (string appKey)
		{
		}

		public static void loadModuleToCache (string placement) => AdCache.ready.Add ("Leadbolt " + placement);

		public static bool isAdReady (string placement) => AdCache.ready.Contains ("Leadbolt " + placement);

		/// <summary>
		/// Shows the ad of this placement.
		/// </summary>
		public static void loadModule (string placement) => AdCache.show ("Leadbolt " + placement);
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		const string ad = "Unity Ads video";

		/// <summary>
		/// Always true here, whereas Unity Ads reports whether the running platform is supported.
		/// </summary>
		public static bool isSupported => true;

		public static void Initialize (string appId) => AdCache.ready.Add (ad);

		public static bool IsReady () => AdCache.ready.Contains (ad);

		public static void Show () => AdCache.show (ad);
	}
}

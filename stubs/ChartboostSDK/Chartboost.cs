// Stand-in for the Chartboost ad SDK: keeps a cache per ad kind and location; showing an ad logs it
// and uses it up. Nothing is fetched or drawn.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
		public static readonly CBLocation MainMenu = new CBLocation("Main Menu");
		public static readonly CBLocation IAPStore = new CBLocation("IAP Store");
		public static readonly CBLocation GameOver = new CBLocation("Game Over");
		readonly string name;

		CBLocation(string _name)
		{
			name = _name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public static class Chartboost
	{
		static HashSet<string> cached = new HashSet<string>();

		// One not cached is shown all the same, as the SDK loads it first.
		static void Show(string _kind, CBLocation _location)
		{
			cached.Remove(_kind + " at " + _location);
			Debug.Log("Chartboost shows the " + _kind + " at " + _location);
		}

		public static void cacheInterstitial(CBLocation _location)
		{
			cached.Add("interstitial at " + _location);
		}

		public static bool hasInterstitial(CBLocation _location)
		{
			return cached.Contains("interstitial at " + _location);
		}

		public static void showInterstitial(CBLocation _location)
		{
			Show("interstitial", _location);
		}

		public static void cacheMoreApps(CBLocation _location)
		{
			cached.Add("more apps page at " + _location);
		}

		public static bool hasMoreApps(CBLocation _location)
		{
			return cached.Contains("more apps page at " + _location);
		}

		public static void showMoreApps(CBLocation _location)
		{
			Show("more apps page", _location);
		}

		public static void cacheRewardedVideo(CBLocation _location)
		{
			cached.Add("rewarded video at " + _location);
		}

		public static bool hasRewardedVideo(CBLocation _location)
		{
			return cached.Contains("rewarded video at " + _location);
		}

		public static void showRewardedVideo(CBLocation _location)
		{
			Show("rewarded video", _location);
		}

		public static void setShouldDisplayLoadingViewForMoreApps(bool _shouldDisplay)
		{
		}
	}

	// The SDK's script that the game fetches from its GameManager; it does nothing else here.
	public class ChartboostFunctions : MonoBehaviour
	{
	}
}

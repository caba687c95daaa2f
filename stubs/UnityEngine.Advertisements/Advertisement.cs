// Stand-in for Unity Ads (UnityEngine.Advertisements): plays no video and reports every video as
// watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;
		public static bool allowPrecache;

		public static bool isSupported
		{
			get { return true; }
		}

		public static void Initialize(string _appId, bool _testMode)
		{
			initialized = true;
		}

		public static bool isReady()
		{
			// True once Initialize has run, while Unity Ads reports ready only after an ad has
			// loaded.
			return initialized;
		}

		public static void Show()
		{
			Show("defaultZone", null);
		}

		public static void Show(string _zoneId, ShowOptions _options)
		{
			Debug.Log("Unity Ads video shown: " + _zoneId);
			if (_options != null && _options.resultCallback != null)
				_options.resultCallback(ShowResult.Finished);
		}
	}
}

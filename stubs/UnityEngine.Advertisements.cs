// Stand-in for Unity Ads (UnityEngine.Advertisements): supported, ready once initialized; Show prints
// the zone and reports the video as finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}
	public static class Advertisement
	{
		static bool initialized;
		public static bool allowPrecache;
		public static bool isSupported { get { return true; } }
		public static void Initialize (string appId, bool testMode) { initialized = true; }
		public static bool isReady (string zoneId) { return initialized; }
		public static void Show (string zoneId, ShowOptions options)
		{
			Console.WriteLine ("Unity Ads video shown: " + zoneId);
			options.resultCallback (ShowResult.Finished);
		}
	}
}

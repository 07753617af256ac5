// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: an ad is always ready, and
// Show finishes at once, so the reward path runs.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static void Initialize(string appId, bool testMode = false) { Debug.Log("ads: initialize " + appId); }
		public static bool IsReady(string zoneId = null) { return true; }
		public static void Show(string zoneId = null, ShowOptions options = null)
		{
			Debug.Log("ads: show " + zoneId);
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}

// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: an ad is ready, and Show
// finishes at once, so the reward path runs. UNITY_ADS_READY=<n>: only the first n readiness
// checks find an ad, after them no ad is ready (0: none ever is).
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
		static int s_Checks;
		public static bool IsReady(string zoneId = null)
		{
			string ready = Environment.GetEnvironmentVariable("UNITY_ADS_READY");
			return string.IsNullOrEmpty(ready) || s_Checks++ < int.Parse(ready);
		}
		public static void Show(string zoneId = null, ShowOptions options = null)
		{
			Debug.Log("ads: show " + zoneId);
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}

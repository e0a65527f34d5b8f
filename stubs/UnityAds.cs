// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements). No ad network is reached here, so
// no zone is ever ready; initialising prints what it was given.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported => true;
		public static bool isInitialized { get; internal set; }

		public static void Initialize (string gameId, bool testMode)
		{
			isInitialized = true;
			Console.WriteLine ("Unity Ads initialised: " + gameId);
		}

		public static bool IsReady (string placementId) => false;
		public static void Show (string placementId) { }
		public static void Show (string placementId, ShowOptions showOptions) { }
	}
}

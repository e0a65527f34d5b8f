// Stand-in for the Chartboost SDK (ChartboostSDK). No ad network is reached here, so nothing is
// ever cached; cache calls print their location.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation HomeScreen = new CBLocation ("Home Screen");
		readonly string name;
		CBLocation (string name) { this.name = name; }
		public override string ToString () => name;
	}

	public static class Chartboost
	{
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		public static void cacheInterstitial (CBLocation location) => Console.WriteLine ("Chartboost interstitial requested at " + location);
		public static bool hasInterstitial (CBLocation location) => false;
		public static void showInterstitial (CBLocation location) { }
		public static void cacheRewardedVideo (CBLocation location) => Console.WriteLine ("Chartboost rewarded video requested at " + location);
		public static bool hasRewardedVideo (CBLocation location) => false;
		public static void showRewardedVideo (CBLocation location) { }
	}
}

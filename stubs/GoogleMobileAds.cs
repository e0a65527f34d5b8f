// Stand-in for the AdMob SDK (GoogleMobileAds.Api). No ad network is reached here: nothing loads
// while AdRequest.fill is off (the default); with it on, LoadAd loads the ad, Show prints what is
// shown and uses the ad up, and a rewarded video shown is watched to the end (OnAdRewarded).
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		/// <summary>The one fill switch: whether a request gets an ad.</summary>
		public static bool fill;

		public class Builder
		{
			public AdRequest Build () => new AdRequest ();
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize ();
	}

	public enum AdPosition { Top }

	public class Reward : EventArgs { }

	public class BannerView
	{
		public BannerView (string adUnitId, AdSize adSize, AdPosition position) { }
		public void LoadAd (AdRequest request) => Console.WriteLine ("AdMob banner requested");
		public void Show () => Console.WriteLine ("AdMob banner shown");
		public void Hide () => Console.WriteLine ("AdMob banner hidden");
		public void Destroy () => Console.WriteLine ("AdMob banner destroyed");
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;
		public InterstitialAd (string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd (AdRequest request) => loaded = AdRequest.fill;
		public bool IsLoaded () => loaded;

		public void Show ()
		{
			loaded = false;
			Console.WriteLine ("AdMob interstitial shown: " + adUnitId);
		}

		public void Destroy () => loaded = false;
	}

	public class RewardBasedVideoAd
	{
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd ();
		public event EventHandler<Reward> OnAdRewarded;
		bool loaded;
		public void LoadAd (AdRequest request, string adUnitId) => loaded = AdRequest.fill;
		public bool IsLoaded () => loaded;

		public void Show ()
		{
			loaded = false;
			Console.WriteLine ("AdMob rewarded video shown");
			OnAdRewarded?.Invoke (this, new Reward ());
		}
	}
}

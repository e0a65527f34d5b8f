/*
 * Checks the splash scene (0) and the main menu (1): the promo panel and its buttons, the setup of
 * the ad SDKs and the banner and interstitial requests, the coins granted on first launch, the
 * link buttons, sound and exit, rewarded videos and the rotating other-games button. Each case
 * starts either at the splash with Game.Start (0) or at the menu with Menu, which also closes the
 * promo, and checks the log and PlayerPrefs.
 */
using UnityEngine;
using Xunit;

/// <summary>Splash, main menu, ads and the other-games button.</summary>
public class MenuTests : Scenes
{
	[Fact]
	public void SplashResumesTimePlaysTheMovieAndShowsThePromo ()
	{
		// Time is frozen first, so the splash has to be the one that sets timeScale back to 1.
		Time.timeScale = 0;
		Game.Start (0);
		Assert.Equal (1, Time.timeScale);
		Assert.Contains ("Movie koolgames.mp4 played", Log);
		Assert.True (Shown ("localAd"));
		Assert.Contains ("AdMob banner hidden", Log);
		Assert.Contains ("Analytics: Zombie Slayer Ad / Displayed / at Privevio Games / 1", Log);
		Assert.Equal (0, Scene);
	}

	[Fact]
	public void SplashWithAdsRemovedGoesToTheMenuWithItsMusic ()
	{
		// With ads removed, the splash shows no promo and moves on to the menu.
		PlayerPrefs.SetInt ("Ads", 1);
		Game.Start (0);
		Do ("show");
		Assert.Equal (1, Scene);
		Assert.True (Obj ("MenuSound").GetComponent<AudioSource> ().isPlaying);
		Assert.DoesNotContain ("Zombie Slayer Ad", Log);
	}

	[Theory]
	[InlineData ("OnClickAd", "Clicked Ad / at Privevio Games / 1", true)]
	[InlineData ("OnClickInstall", "Clicked Install / at Privevio Games / 2", true)]
	[InlineData ("OnCloseAd", "Clicked Later / at Privevio Games / 3", false)]
	public void PromoButtonsLogOpenTheStoreAndKeepTheMusic (string button, string logged, bool opens)
	{
		Game.Start (0);
		Do ("click " + button, "click onClickSound");
		Assert.Contains ("Analytics: Zombie Slayer Ad / " + logged, Log);
		// Only Ad and Install open the promoted game's store page; Later just closes the panel.
		Assert.Equal (opens, Log.Contains ("Opened market://details?id=com.koolgames.us.army.zombie.slayer.android"));
		Assert.Equal (1, Scene);
		// The sound button is pressed as well, and the menu music source still reports that it is
		// playing.
		Assert.True (Obj ("MenuSound").GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void AdSdksAreSetUpOnceAndTheBannerAndInterstitialFetched ()
	{
		Menu ();
		// AdColony is configured once on the first visit to the splash.
		Assert.Equal (1, Count ("AdColony configured: YOUR_ADCOLONY_APP_ID, zones YOUR_ADCOLONY_VIDEO_ZONE_ID, YOUR_ADCOLONY_REWARDED_ZONE_ID"));
		// Back to the splash: its Start runs again.
		Do ("click LoadPreviousScene");
		// Unity Ads is initialised only once, even though the splash's Start runs twice.
		Assert.Equal (1, Count ("Unity Ads initialised: YOUR_UNITY_ADS_GAME_ID"));
		// The two splash visits request two banners, and one destroy is logged between them.
		Assert.Equal ((2, 1), (Count ("AdMob banner requested"), Count ("AdMob banner destroyed")));
		Assert.Contains ("Chartboost interstitial requested at Home Screen", Log);
		Assert.Contains ("AdMob banner shown", Log);
	}

	[Fact]
	public void InterstitialWaterfallShowsAdMobFirstElseRaisesTheLocalAdFlag ()
	{
		Garage ();
		// Without fill, selecting a car shows no AdMob interstitial and raises the local-ad flag
		// instead.
		Do ("click Select");
		Assert.True (GameConstantLocal.showLocalAd);
		Assert.DoesNotContain ("AdMob interstitial shown", Log);

		GameConstantLocal.showLocalAd = false;
		// The flag is lowered by hand first, then "ads fill" makes requests fill before the next
		// selection, so the AdMob interstitial is shown and the flag stays down.
		Do ("click OnClickBack", "ads fill", "click Back", "click OnClickNormal", "click Select");
		Assert.Contains ("AdMob interstitial shown: YOUR_ADMOB_STATIC_INTERSTITIAL_UNIT_ID", Log);
		Assert.False (GameConstantLocal.showLocalAd);
	}

	[Fact]
	public void MenuStartFetchesGreetsRemindsAndGrantsCoinsOnTheFirstLaunchOnly ()
	{
		Menu ();
		Assert.Contains ("Chartboost rewarded video requested at Home Screen", Log);
		Assert.Contains ("Facebook app activated", Log);
		Assert.Contains ("Reminder 1 \"Come Back HEY!\": Want to Earn some extra CASH ?, every 86400 s", Log);
		Assert.False (Shown ("SoundCross"));
		// The first launch grants 5000 coins.
		Assert.Equal (5000, Pref ("CurrentCash"));

		// With cash at 10 and the volume muted, starting the menu again grants nothing and shows
		// the sound cross to match the volume.
		PlayerPrefs.SetInt ("CurrentCash", 10);
		AudioListener.volume = 0;
		Do ("click OnClickStore");
		Game.Start (1);
		Assert.Equal (10, Pref ("CurrentCash"));
		Assert.True (Shown ("SoundCross"));
	}

	[Fact]
	public void PlayGoesToModeSelectAndStoreRemembersTheMenu ()
	{
		Menu ();
		Do ("click OnClickStore");
		Assert.Equal (7, Scene);
		// The store records the menu, scene 1, as the scene it was opened from.
		Assert.Equal (1, GameConstantLocal.storeScene);
		Menu ();
		Do ("click OnClickPlay");
		Assert.Equal (2, Scene);
	}

	[Theory]
	[InlineData ("OnClickMoreGames", "More Games", "market://search?q=pub:Example+Studio")]
	[InlineData ("onClickFacebook", "Facebook Page", "https://www.facebook.com/ExampleStudio/")]
	[InlineData ("onClickTweeter", "Tweeter Page", "https://twitter.com/ExampleStudio")]
	public void LinksLogAndOpenTheirPage (string button, string category, string page)
	{
		Menu ();
		Do ("click " + button);
		// Each link button logs its own category as event 1 and opens its page.
		Assert.Contains ("Analytics: " + category + " / Button Pressed / From Main Menu / 1", Log);
		Assert.Contains ("Opened " + page, Log);
	}

	[Fact]
	public void SoundButtonTogglesTheVolumeAndTheCross ()
	{
		Menu ();
		Do ("click onClickSound");
		// The sound button toggles the listener volume between 1 and 0 and shows the cross while
		// the sound is muted.
		Assert.Equal (0, AudioListener.volume);
		Assert.True (Shown ("SoundCross"));
		Do ("click onClickSound");
		Assert.Equal (1, AudioListener.volume);
		Assert.False (Shown ("SoundCross"));
	}

	[Fact]
	public void ExitQuits ()
	{
		Menu ();
		Do ("click onClickExit");
		Assert.True (Player.quit);
	}

	[Fact]
	public void RewardedVideoWithNoOfferSaysSorry ()
	{
		Menu ();
		// No ad fill means no offer is available, so the reward panel shows the apology and logs
		// event 3.
		Do ("click onClickRewardedVideo");
		Assert.True (Shown ("reward"));
		Assert.Equal ("Sorry!", Text ("reward/panel/title"));
		Assert.Equal ("No Offers Currently Available", Text ("reward/panel/message"));
		Assert.Contains ("Rewarded Video / UnAvailable / From Main Menu / 3", Log);
	}

	[Fact]
	public void FinishedRewardedVideoPaysOnceAndFetchesAnother ()
	{
		Game.Start (0);
		// Filled requests at the splash let a rewarded video load; after it finishes, the menu
		// pays 1150 coins, against the 2500 paid on game over.
		Do ("ads fill", "click OnCloseAd", "click onClickRewardedVideo", "wait 2");
		Assert.Equal ("Congrats!", Text ("reward/panel/title"));
		Assert.Equal ("You Have Successfully Earned: 1150 Coins.", Text ("reward/panel/message"));
		Assert.Equal (5000 + 1150, Pref ("CurrentCash"));
		Assert.Equal (1, Count ("Rewarded Video / Complete / From Main Menu / 4"));
		Assert.DoesNotContain ("Incomplete", Log);
		// One rewarded-video request is made at start and another after the video completes.
		Assert.Equal (2, Count ("Chartboost rewarded video requested"));
		Assert.True (GoogleMobileAds.Api.RewardBasedVideoAd.Instance.IsLoaded ());
	}

	[Fact]
	public void AdsRemovedHideTheRemoveAdsAndRestoreButtonsAndFetchNoBannerOrInterstitial ()
	{
		PlayerPrefs.SetInt ("Ads", 1);
		Game.Start (0);
		Do ("show");
		Assert.False (Shown ("removeAds"));
		Assert.False (Shown ("restore"));
		// With ads removed, no AdMob banner is requested at all and the Chartboost interstitial is
		// mentioned exactly once.
		Assert.DoesNotContain ("AdMob banner", Log);
		Assert.Equal (1, Count ("Chartboost interstitial"));
		Assert.Contains ("Chartboost rewarded video requested", Log);
	}

	[Fact]
	public void OtherGamesButtonShowsTheCurrentGameAndStepsToTheNextWrapping ()
	{
		Menu ();
		var games = Get<OtherGames> ().otherGamesData;
		// The button's icon starts as the first entry of otherGamesData.
		Assert.Same (games[0].icon, Obj ("otherGames/icon").GetComponent<UnityEngine.UI.Image> ().sprite);
		Do ("click otherGames");
		// A click logs and opens the current game, then moves the icon on to the next entry.
		Assert.Contains ("Analytics: Other Games / MainMenu / Other Game 1 / 1", Log);
		Assert.Contains ("Opened market://details?id=com.example.othergame1", Log);
		Assert.Same (games[1].icon, Obj ("otherGames/icon").GetComponent<UnityEngine.UI.Image> ().sprite);
		Do ("click otherGames", "click otherGames");
		// Two more clicks log game 3 and bring the stored index back to 0.
		Assert.Equal (0, Pref ("OtherGames"));
		Assert.Contains ("Other Game 3 / 3", Log);
	}
}

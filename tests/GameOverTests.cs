/*
 * Checks the game-over scene reached by clearing level 1, running out of time or crashing. Each
 * case drives the game through the Scenes helpers, reads back PlayerPrefs, the GameConstantLocal
 * statics and the captured log, and inspects the panels that are shown. The base constructor
 * resets all of that shared state before every test. Again replays a clear from the game-over
 * screen, so several calls in a row count as repeated clears of the same level.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>The game-over screen.</summary>
public class GameOverTests : Scenes
{
	/// <summary>
	/// Clicks a game-over button (Restart by default) and passes the three checkpoints again, so
	/// each call ends on the game-over screen after one more clear.
	/// </summary>
	static void Again (string button = "OnClickRestart") => Do ("click " + button, "enter checkpoint1", "enter checkpoint2", "enter checkpoint3");

	[Fact]
	public void ClearingSavesStarsAndProgressPaysTheBonusOnceAndRestartsTheMusic ()
	{
		Play ();
		// Stops the menu music first, so the later check that it plays shows that game over
		// restarts it.
		Obj ("MenuSound").GetComponent<AudioSource> ().isPlaying = false;
		// The two-second wait after the last checkpoint lets the timed game-over steps run before
		// anything is checked.
		Do ("enter checkpoint1", "enter checkpoint2", "enter checkpoint3", "wait 2");
		Assert.True (Shown ("levelCleared"));
		// NormanStars0 is level 1's star slot; three stars show up as star5 being visible.
		Assert.Equal (3, Pref ("NormanStars0"));
		Assert.True (Shown ("stars/star5"));
		// Progress becomes 1 after this first clear, which is what unlocks Level 2 in the list
		// checked at the end.
		Assert.Equal (1, Pref ("NormalLevel"));
		// 89.25 seconds were left: 600 + level 1 * 2500, 4 lives * 50, 89 * 5.
		Assert.Equal (new[] { "3100", "200", "445", "3745" }, new[] { "winBonus", "carHealthBonus", "timeBonus", "total" }.Select (bonus => Text ("missionScreen/" + bonus)));
		// The 5000 is the cash granted on first launch; 5000 + 3745 = 8745, which the label shows
		// as "x 8745".
		Assert.Equal (5000 + 3745, Pref ("CurrentCash"));
		Assert.Equal ("x 8745", Text ("currentCash"));
		Assert.True (Shown ("missionScreen"));
		// The first clear arms the rate-us counter at 1 without showing the prompt; the rate-us
		// test follows it further.
		Assert.Equal (1, Pref ("RateUs"));
		Assert.True (Obj ("MenuSound").GetComponent<AudioSource> ().isPlaying);
		Assert.True (Shown ("localAd"));
		// The promo was shown and the flag that asked for it has been lowered again.
		Assert.False (GameConstantLocal.showLocalAd);

		// Goes back through mode select to the level list to see the saved progress and stars
		// there.
		Do ("click OnClickSelectMode", "click OnClickNormal", "click Select");
		Assert.True (Shown ("normalLevels/Level 2/unlocked"));
		Assert.True (Shown ("normalLevels/Level 1/unlocked/stars/star5"));
	}

	[Theory]
	[InlineData (false, true)]
	[InlineData (true, false)]
	public void LocalAdPromoOnlyWhenTheInterstitialFellBackToItElseTheBanner (bool fill, bool promo)
	{
		// The fill flag decides whether ad requests are filled, which in turn decides whether the
		// interstitial or the promo appears.
		AdRequest.fill = fill;
		Clear ();
		Assert.Equal (promo, Shown ("localAd"));
		Assert.Equal (promo ? 1 : 0, Count ("Flying Saucer Universe Games 2 Ad / Displayed"));
		// Only the log after the last "Scene 6" line is searched, so a banner shown in earlier
		// scenes does not count.
		Assert.Equal (!promo, Log.Substring (Log.LastIndexOf ("Scene 6")).Contains ("AdMob banner shown"));
	}

	[Theory]
	[InlineData (59.25f, 0, 3)]
	[InlineData (59.125f, 0, 1)]
	[InlineData (44.25f, 1, 2)]
	[InlineData (44.125f, 1, 1)]
	[InlineData (80, 2, 1)]
	public void StarsFollowTheTimeAndCrashBoundsAndAStoredCountIsOnlyRaised (float timer, int crashes, int stars)
	{
		// A stored count of 2 is set beforehand, so a lower result must leave it at 2 and a higher
		// one must raise it.
		PlayerPrefs.SetInt ("NormanStars0", 2);
		Play ();
		Do ("enter checkpoint1", "enter checkpoint2");
		// The Level Manager takes one frame off before the level ends.
		GameConstantLocal.timer = timer;
		GameConstantLocal.crashes = crashes;
		Do ("enter checkpoint3");
		// Each pair of cases sits on either side of a bound: 59.25 s with no crashes gives 3 stars
		// and 59.125 s gives 1, while 44.25 s with one crash gives 2 and 44.125 s gives 1. Two
		// crashes give 1 even at 80 s.
		Assert.Equal (System.Math.Max (2, stars), Pref ("NormanStars0"));
		// Counts the visible icons star2 to star5 on the game-over screen.
		Assert.Equal (stars, new[] { 2, 3, 4, 5 }.Count (i => Shown ("stars/star" + i)));
	}

	[Theory]
	[InlineData ("OnClickNormal", "TwentyFour")]
	[InlineData ("OnClickAdventure", "Fourty")]
	public void LastLevelOfEachModeShowsAllCleared (string mode, string level)
	{
		Garage (mode);
		// TwentyFour and Fourty are the last levels of the normal and adventure modes.
		Do ("click Select", "click " + level, "enter checkpoint1", "enter checkpoint2", "enter checkpoint3");
		Assert.True (Shown ("AllLevelsCleared"));
		// AllLevelsCleared takes the place of the usual level-cleared panel.
		Assert.False (Shown ("levelCleared"));
	}

	[Fact]
	public void AdventureProgressUsesTheStarSlotsAndIsOnlyRaised ()
	{
		Garage ("OnClickAdventure");
		// TwentyFive opens the adventure list; clearing it stores adventure progress 1 in star
		// slot 0.
		Do ("click Select", "click TwentyFive", "enter checkpoint1", "enter checkpoint2", "enter checkpoint3");
		Assert.Equal (1, Pref ("AdventureLevel"));
		Assert.Equal (3, Pref ("AdventureStars0"));
		// The win bonus is 3100, the same as normal level 1 (600 + 1 * 2500), so the bonus is
		// based on the level's place within its mode.
		Assert.Equal ("3100", Text ("missionScreen/winBonus"));
		PlayerPrefs.SetInt ("AdventureLevel", 5);
		Again ();
		// With stored progress at 5, clearing again leaves it at 5 instead of lowering it to 1.
		Assert.Equal (5, Pref ("AdventureLevel"));
	}

	[Fact]
	public void NextRaisesTheLevelAndRestartKeepsItBothSettingUpTheCar ()
	{
		Clear ();
		var loading = Obj ("loadingScreen");
		// Next shows the loading screen before it loads gameplay.
		Do ("click OnClickNext");
		Assert.True (loading.activeSelf);
		Assert.Equal (2, GameConstantLocal.LevelId);
		// Level 2 gets parking spot 16 and car 1, which fits the car cycle (2 - 1) % 5 = 1.
		Assert.Equal ((16, 1), (GameConstantLocal.parkingPosition, Pref ("SelectedCar")));
		Assert.Contains ("Analytics: Next / Level No. 2 / From Game Over / 2", Log);
		Assert.True (GameConstantLocal.showLocalAd);
		// Next also raises the local-ad flag and loads gameplay, which is scene 5.
		Assert.Equal (5, Scene);
		// After level 2 is cleared, Restart keeps LevelId at 2 instead of moving on.
		Do ("enter checkpoint1", "enter checkpoint2", "enter checkpoint3", "click OnClickRestart");
		Assert.Equal (2, GameConstantLocal.LevelId);
		Assert.Contains ("Analytics: Restart / Level No. 2 / From Game Over / 2", Log);
		Assert.Equal (5, Scene);
	}

	[Fact]
	public void NextAndRestartSetTheSameCarAndParkingSpotAsLevelSelection ()
	{
		Levels ();
		var selection = Get<LevelSelection> ();
		var chosen = LevelButtons.Select (level => {
			// Each level button is called with the parking position reset to -1, so a button that
			// leaves it unset records -1 instead of the previous level's spot.
			GameConstantLocal.parkingPosition = -1;
			level.Invoke (selection, null);
			return (GameConstantLocal.parkingPosition, Pref ("SelectedCar"));
		}).ToArray ();
		Do ("click One", "enter checkpoint1", "enter checkpoint2", "enter checkpoint3");
		var gameOver = Get<GameOVer> ();
		// For each of the 40 levels, Restart on the game-over screen must reproduce the spot and
		// car that the matching level button set.
		for (int level = 1; level <= 40; level++) {
			GameConstantLocal.LevelId = level;
			GameConstantLocal.parkingPosition = -1;
			gameOver.OnClickRestart ();
			Assert.Equal (chosen[level - 1], (GameConstantLocal.parkingPosition, Pref ("SelectedCar")));
		}
	}

	[Theory]
	[InlineData ("OnClickSelectMode", "Select Mode / Pressed Button / From Game Over / 1", 2)]
	[InlineData ("OnClickMainMenu", "Main Menu / Pressed Button / From Game Over / 2", 1)]
	public void SelectModeAndMainMenuShowTheVideoInterstitialAndBanner (string button, string logged, int scene)
	{
		Clear ();
		// Banners already shown are counted first, so the check below needs at least one new
		// banner after the click.
		int banners = Count ("AdMob banner shown");
		Do ("click " + button);
		Assert.Contains ("Analytics: " + logged, Log);
		Assert.True (GameConstantLocal.showLocalAd);
		Assert.True (Count ("AdMob banner shown") > banners);
		// Select Mode goes to scene 2 and Main Menu goes to scene 1.
		Assert.Equal (scene, Scene);
	}

	[Fact]
	public void RateUsPromptIsArmedDelayedByLaterAndStoppedByYesOrTheButton ()
	{
		Clear ();
		// The first clear only arms the prompt; the second clear shows it.
		Assert.False (Shown ("rateUsScreen"));
		Again ();
		Assert.True (Shown ("rateUsScreen"));
		Do ("click onClickRateUsLater");
		// Later stores 3; after that, two more clears pass without the prompt and the third shows
		// it again.
		Assert.Equal (3, Pref ("RateUs"));
		Again ();
		Again ();
		Assert.False (Shown ("rateUsScreen"));
		Again ();
		Assert.True (Shown ("rateUsScreen"));
		Do ("click onClickRateUsYes");
		Assert.False (Shown ("rateUsScreen"));
		// Yes opens the store page once and hides the prompt, and the clear after it shows no
		// prompt.
		Assert.Equal (1, Count ("Opened market://details?id=com.koolgames.multi.level.car.parking.android"));
		Again ();
		Assert.False (Shown ("rateUsScreen"));
		// With the counter reset to 1, the rate button on the screen stores 4 and opens the store
		// page a second time.
		PlayerPrefs.SetInt ("RateUs", 1);
		Do ("click OnClickRateUS");
		Assert.Equal (4, Pref ("RateUs"));
		Assert.Equal (2, Count ("Opened market://details?id=com.koolgames.multi.level.car.parking.android"));
	}

	[Fact]
	public void OtherButtonsLogOpenPagesCloseTheMissionAndPromoAndGoToTheStore ()
	{
		Clear ();
		// The first three buttons are the promo's Ad, Install and Later, logged as events 1 to 3.
		// Only Ad and Install open its store page, hence the count of 2.
		Do ("click OnClickAd", "click OnClickInstall", "click OnCloseAd", "click onClickMissionCross", "click OnClickMoreGames", "click OnFaceBook", "click OnTweeter");
		Assert.Contains ("Flying Saucer Universe Games 2 Ad / Clicked Ad / at Game Over / 1", Log);
		Assert.Contains ("Flying Saucer Universe Games 2 Ad / Clicked Install / at Game Over / 2", Log);
		Assert.Contains ("Flying Saucer Universe Games 2 Ad / Clicked Later / at Game Over / 3", Log);
		Assert.Equal (2, Count ("Opened market://details?id=com.koolgames.flying.saucer.universe.games.two.android"));
		// Later hides the promo and the cross hides the mission screen.
		Assert.False (Shown ("localAd"));
		Assert.False (Shown ("missionScreen"));
		Assert.Contains ("Opened market://search?q=pub:Privevio+Games", Log);
		Assert.Contains ("Opened https://www.facebook.com/JalreBex/", Log);
		Assert.Contains ("Opened https://twitter.com/JalreBex", Log);
		Do ("click OnClickStore");
		Assert.Equal (7, Scene);
		// The store records scene 1 as the place it was opened from.
		Assert.Equal (1, GameConstantLocal.storeScene);
	}

	[Fact]
	public void FinishedRewardedVideoPays2500OnceAndClosingHidesTheButton ()
	{
		// Filled requests make a rewarded video available; the two-second wait lets it finish.
		AdRequest.fill = true;
		Clear ();
		int cash = Pref ("CurrentCash");
		Do ("click onClickRewardedVideo", "wait 2");
		Assert.Equal (cash + 2500, Pref ("CurrentCash"));
		Assert.Equal ("You Have Successfully Earned: 2500 Coins.", Text ("reward/panel/message"));
		// The completion is logged exactly once, and no incomplete event is logged.
		Assert.Equal (1, Count ("Rewarded Video / Complete / From Game Over / 4"));
		Assert.DoesNotContain ("Incomplete", Log);
		Do ("click CloseReward");
		Assert.False (Shown ("reward"));
		// Closing the reward panel also hides the rewarded-video button.
		Assert.False (Shown ("rewardedVideoButton"));
	}

	[Fact]
	public void AdsRemovedHideTheRemoveAdsButtons ()
	{
		Clear ();
		// Ads are marked as removed only after the scene is up, and one second later the buttons
		// are hidden, so the scene rechecks the pref while it runs.
		PlayerPrefs.SetInt ("Ads", 1);
		Do ("wait 1");
		Assert.False (Shown ("removeAds"));
		Assert.False (Shown ("removeAds_summary"));
	}
}

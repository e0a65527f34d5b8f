/*
 * Checks mode select, the garage and its paint shop, the level list and gameplay in scenes 2 to 5.
 * Each case enters through the Scenes helpers (Garage, Levels, Play) and then uses click, enter,
 * stick and wait commands. It reads the results from GameConstantLocal, PlayerPrefs and the
 * visible objects: the mode, the level set-up, the unlocked levels and stars, purchases,
 * checkpoints, crashes and how a level ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Mode select, garage, paint shop, level selection and gameplay.</summary>
public class PlayTests : Scenes
{
	[Theory]
	[InlineData ("OnClickNormal", "NormalMode", "normalLevels", "adventureLevels")]
	[InlineData ("OnClickAdventure", "AdventureMode", "adventureLevels", "normalLevels")]
	public void ModeSelectSetsTheModeAndLevelSelectionShowsItsLevels (string button, string mode, string shown, string hidden)
	{
		// The mode button stores the mode name and opens the garage, scene 3; Select then shows
		// only that mode's level list.
		Garage (button);
		Assert.Equal (mode, GameConstantLocal.gameMode);
		Assert.Equal (3, Scene);
		Do ("click Select");
		Assert.True (Shown (shown + "/Level 1/unlocked"));
		Assert.False (Shown (hidden));
	}

	[Fact]
	public void GarageShowsTheCarTurnsTheWheelAndSelectsOrGoesBack ()
	{
		// The stored car index 2 makes Car2 the car that is shown.
		PlayerPrefs.SetInt ("SelectedCar", 2);
		Garage ();
		var car = Obj ("Cars/Car2");
		Assert.True (car.activeSelf);
		// Each command runs two frames, and the axes set before it stay.
		Do ("stick Horizontal 1", "stick Vertical 2", "stick H 4", "stick V 8");
		// Each axis adds its own rate to every frame: -0.8, 1.6, 3.2 and -6.4. The running
		// per-frame rates are -0.8, 0.8, 4.0 and -2.4, and two frames each give -1.6 + 1.6 + 8 -
		// 4.8 = 3.2 degrees.
		Assert.Equal (2 * (-0.8f) + 2 * (-0.8f + 1.6f) + 2 * (-0.8f + 1.6f + 3.2f) + 2 * (-0.8f + 1.6f + 3.2f - 6.4f), Obj ("spinWheel").transform.eulerAngles.z, 3);
		var loading = Obj ("loadingScreen");
		Do ("click Select");
		// Select shows the loading screen, hides the car, raises the local-ad flag and loads the
		// level list, scene 4.
		Assert.True (loading.activeSelf);
		Assert.False (car.activeSelf);
		Assert.True (GameConstantLocal.showLocalAd);
		Assert.Equal (4, Scene);
		Do ("click OnClickBack", "click Back");
		Assert.Equal (2, Scene);
	}

	[Fact]
	public void PaintShopPaintsOwnedColoursAndSellsLockedOnes ()
	{
		Garage ();
		// Entering an owned colour's zone paints the body straight away and offers Select.
		Do ("enter white");
		Assert.Equal (Color.white, Get<ColorDetection> ().body_color[0].color);
		Assert.True (Shown ("selectButton"));
		// A locked colour shows its price and Unlock in place of Select.
		Do ("enter green");
		Assert.True (Shown ("unlockButton"));
		Assert.False (Shown ("selectButton"));
		Assert.Equal ("20000", Text ("price"));

		Do ("click Unlock");
		// Without enough coins, the dialog offers OK and the store but no Yes, and cancelling
		// returns to the garage car.
		Assert.Equal ("You don't have Sufficient Coins to Unlock this Paint", Text ("dailogText"));
		Assert.True (Shown ("okButton") && Shown ("StoreButton") && !Shown ("yesButton"));
		Do ("click CancelPurchase");
		Assert.False (Shown ("dailog"));
		Assert.True (Shown ("Cars/Car0"));

		// Exactly 20000 coins buys green, leaving 0; the purchase is stored as Green = 1 and the
		// lock icon is removed.
		PlayerPrefs.SetInt ("CurrentCash", 20000);
		Do ("click Unlock");
		Assert.True (Shown ("yesButton") && Shown ("noButton"));
		Do ("click ConfirmPurchase");
		Assert.Equal (0, Pref ("CurrentCash"));
		Assert.Equal (1, Pref ("Green"));
		Assert.Equal (Color.green, Get<ColorDetection> ().body_color[0].color);
		Assert.False (Shown ("spinWheel/Green/lock"));
		Assert.Equal ("0", Text ("CurrentCash"));
		Do ("click OnClickStore");
		Assert.Equal (7, Scene);
		// From the garage, the store records scene 3 as its return point.
		Assert.Equal (3, GameConstantLocal.storeScene);
	}

	[Theory]
	[InlineData ("magenta", "5000")]
	[InlineData ("grey", "44000")]
	[InlineData ("cyan", "120000")]
	[InlineData ("blue", "200000")]
	[InlineData ("black", "450000")]
	public void PaintShopPriceList (string zone, string price)
	{
		Garage ();
		Do ("enter " + zone);
		// Each locked colour's zone shows its price along with the price panel.
		Assert.Equal (price, Text ("price"));
		Assert.True (Shown ("priceData"));
	}

	[Fact]
	public void LevelListUnlocksUpToTheProgressWithTheClearedLevelsStars ()
	{
		// Progress 2 unlocks levels 1 to 3. Levels 1 and 2 show their stars (3 gives star3 to
		// star5, 1 gives only star3), level 3 shows none although its slot holds 2, and level 4
		// stays locked.
		PlayerPrefs.SetInt ("NormalLevel", 2);
		PlayerPrefs.SetInt ("NormanStars0", 3);
		PlayerPrefs.SetInt ("NormanStars1", 1);
		PlayerPrefs.SetInt ("NormanStars2", 2);
		Levels ();
		string[] stars (int level) => Enumerable.Range (0, 6).Where (i => Shown ($"normalLevels/Level {level}/unlocked/stars/star{i}")).Select (i => "star" + i).ToArray ();
		Assert.Equal (new[] { "star3", "star4", "star5" }, stars (1));
		Assert.Equal (new[] { "star3" }, stars (2));
		Assert.Empty (stars (3));
		Assert.False (Shown ("normalLevels/Level 3/lock"));
		Assert.True (Shown ("normalLevels/Level 4/lock"));
		Assert.False (Shown ("normalLevels/Level 4/unlocked"));
	}

	[Fact]
	public void PickingALevelSetsItUpLogsItAndLoadsGameplay ()
	{
		Play ("Thirteen");
		Assert.Equal (13, GameConstantLocal.LevelId);
		// Level 13 uses parking spot 9, car (13 - 1) % 5 = 2 and traffic 2, because it falls in 13
		// to 18.
		Assert.Equal (9, GameConstantLocal.parkingPosition);
		Assert.Equal (2, Pref ("SelectedCar"));
		Assert.Equal (2, GameConstantLocal.spawnMovingCars);
		Assert.Contains ("Analytics: Levels / Level No. 13 / Level Selection / 13", Log);
		Assert.Equal (5, Scene);
	}

	[Fact]
	public void TrafficAmountFollowsTheLevelRangeAndCarsCycle ()
	{
		Levels ();
		var selection = Get<LevelSelection> ();
		for (int level = 1; level <= 40; level++) {
			GameConstantLocal.spawnMovingCars = 7;
			LevelButtons[level - 1].Invoke (selection, null);
			Assert.Equal (level, GameConstantLocal.LevelId);
			Assert.Equal ((level - 1) % 5, Pref ("SelectedCar"));
			// Traffic is 1 up to level 12, 2 up to 18, 3 up to 24, and 7 above that; cars cycle
			// through 0 to 4.
			Assert.Equal (level <= 12 ? 1 : level <= 18 ? 2 : level <= 24 ? 3 : 7, GameConstantLocal.spawnMovingCars);
		}
	}

	[Fact]
	public void CheckpointsHideAndCountWhileTheArrowPointsAtTheNext ()
	{
		Play ();
		var arrow = Obj ("Arrow");
		// The arrow starts at 0 degrees and turns to 45 degrees toward checkpoint 2 once
		// checkpoint 1 is passed.
		Assert.Equal (0, arrow.transform.eulerAngles.y, 3);
		Do ("enter checkpoint1");
		Assert.False (Obj ("checkpoint1").activeSelf);
		Assert.Same (Obj ("checkpoint2").transform, Get<TargetObjectives> ().getNextObjective ());
		Assert.Equal (45, arrow.transform.eulerAngles.y, 3);
		Do ("enter checkpoint2", "enter checkpoint3");
		// After the last checkpoint the arrow is hidden.
		Assert.False (arrow.activeSelf);
	}

	[Fact]
	public void CrashesCostALifeAtMostOnceASecondAndHideTheLifeIcons ()
	{
		Play ();
		// Two hits in the same second cost only one life, 4 to 3, and hide life3.
		Do ("enter wall", "enter wall");
		Assert.Equal (3, GameConstantLocal.life);
		Assert.Equal (1, GameConstantLocal.crashes);
		Assert.False (Shown ("carHealth/life3"));
		Assert.True (Shown ("carHealth/life2"));
		// Two more hits, each a second apart, bring lives down to 1 with only life0 still shown;
		// the next hit ends the run as crashed.
		Do ("wait 1", "enter wall", "wait 1", "enter wall", "wait 1");
		Assert.Equal (1, GameConstantLocal.life);
		Assert.False (Shown ("carHealth/life1"));
		Assert.True (Shown ("carHealth/life0"));
		Do ("enter wall");
		Assert.True (GameConstantLocal.crashed);
	}

	[Theory]
	[InlineData ("enter checkpoint3", "levelCleared")]
	[InlineData ("wait 91", "timesUp")]
	[InlineData ("enter wall", "crashed")]
	public void LevelEndsOnceWithTheGameOverPanel (string end, string panel)
	{
		Play ();
		// Three spaced crashes leave one life, then the chosen ending follows, and a final wait
		// lets game over load.
		Do ("enter checkpoint1", "enter checkpoint2", "wait 1", "enter wall", "wait 1", "enter wall", "wait 1", "enter wall", "wait 1", end, "wait 1");
		Assert.Equal (6, Scene);
		// The game-over scene loads only once, however many ends could have fired.
		Assert.Equal (1, Count ("Scene 6 (GameOver) loaded"));
		Assert.True (Shown (panel));
		Assert.Equal (panel == "timesUp", GameConstantLocal.timesUp);
		Assert.Equal (panel == "levelCleared", GameConstantLocal.LevelCleared);
		// Time-up leaves the timer at 0; the other endings freeze it at 84.5 s.
		Assert.Equal (panel == "timesUp" ? 0 : 84.5f, GameConstantLocal.timer);
	}
}

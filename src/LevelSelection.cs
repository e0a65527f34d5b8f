/*
 * Builds the level-select screen for the current game mode and turns each level button press into
 * shared settings before moving to the next scene. Start reads the saved unlock count and star
 * counts from PlayerPrefs and shows the matching panel. Each numbered button method writes
 * LevelId, usually a parking position, and a car choice, then calls LoadNextScene. LoadNextScene
 * derives the moving-car tier and loads the following build index. Settings travel through the
 * static GameConstantLocal fields and PlayerPrefs, so they must be written before the scene
 * changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class LevelSelection : MonoBehaviour {

	public AudioSource buttonClick;
	/// <summary>
	/// Parent with one child per normal level, in level order; Start indexes these children by
	/// level number, so their order must match the level order.
	/// </summary>
	public GameObject normalLevels;
	public GameObject adventureLevels;
	public GoogleAnalyticsV4 gA;

	void Awake()
	{
		if (PlayerPrefs.GetInt ("Ads") == 0)
		{
		}
	}

	// Use this for initialization
	void Start ()
	{
		if (PlayerPrefs.GetInt ("Ads") == 0)
		{
			AdsManagerKG.ShowBanner();
		}


		// Any other gameMode value leaves both panels as they are.
		if (GameConstantLocal.gameMode == "NormalMode") {
			normalLevels.SetActive (true);
			adventureLevels.SetActive (false);

			// The loop includes the saved value itself. With NormalLevel at 2, buttons 0, 1 and 2
			// are opened, so the panel needs at least NormalLevel + 1 children.
			for (int i = 0; i <= PlayerPrefs.GetInt ("NormalLevel"); i++) {
				// Opening a button means hiding its child 1 and showing its child 0.
				normalLevels.transform.GetChild (i).gameObject.transform.GetChild (1).gameObject.SetActive (false);
				normalLevels.transform.GetChild (i).gameObject.transform.GetChild (0).gameObject.SetActive (true);

				// Only levels below the saved value get stars, so the newest opened level shows
				// none.
				if (i < PlayerPrefs.GetInt ("NormalLevel")) {
					// Stars start at child j + 2 of the nested panel. A saved count of 3 turns on
					// children 3, 4 and 5, and a count of 0 turns on nothing.
					for (int j = 1; j <= PlayerPrefs.GetInt ("NormanStars" + i); j++)
					{
						normalLevels.transform.GetChild (i).gameObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (j + 2).gameObject.SetActive (true);
					}
				}
			}
		} else if (GameConstantLocal.gameMode == "AdventureMode") {
			adventureLevels.SetActive (true);
			normalLevels.SetActive (false);


			// Same unlock and star steps as the normal branch, using the AdventureLevel and
			// AdventureStars keys and the adventure panel.
			for (int i = 0; i <= PlayerPrefs.GetInt ("AdventureLevel"); i++) {
				adventureLevels.transform.GetChild (i).gameObject.transform.GetChild (1).gameObject.SetActive (false);
				adventureLevels.transform.GetChild (i).gameObject.transform.GetChild (0).gameObject.SetActive (true);

				if (i < PlayerPrefs.GetInt ("AdventureLevel"))
				{
					for (int j = 1; j <= PlayerPrefs.GetInt ("AdventureStars" + i); j++)
					{
						adventureLevels.transform.GetChild (i).gameObject.transform.GetChild (0).transform.GetChild (0).transform.GetChild (j + 2).gameObject.SetActive (true);
					}
				}
			}

		}
	}

	void Update()
	{
	}

	/// <summary>
	/// Each level method sets LevelId first because LoadNextScene reads it for the analytics event
	/// and the moving-car tier. Cars repeat in a cycle of five, with (LevelId - 1) mod 5 picking
	/// Car1 to Car5: level 7 gives 6 mod 5 = 1, so Car2.
	/// </summary>
	public void One()
	{
		GameConstantLocal.LevelId = 1;
		GameConstantLocal.parkingPosition = 20;
		Car1 ();
		LoadNextScene ();
	}

	public void Two()
	{
		GameConstantLocal.LevelId = 2;
		GameConstantLocal.parkingPosition = 16;
		Car2 ();
		LoadNextScene ();
	}

	public void Three()
	{
		GameConstantLocal.LevelId = 3;
		GameConstantLocal.parkingPosition = 25;
		Car3 ();
		LoadNextScene ();
	}

	public void Four()
	{
		GameConstantLocal.LevelId = 4;
		GameConstantLocal.parkingPosition = 28;
		Car4 ();
		LoadNextScene ();
	}

	public void Five()
	{
		GameConstantLocal.LevelId = 5;
		GameConstantLocal.parkingPosition = 14;
		Car5 ();
		LoadNextScene ();
	}

	public void Six()
	{
		GameConstantLocal.LevelId = 6;
		GameConstantLocal.parkingPosition = 25;
		Car1 ();
		LoadNextScene ();
	}

	public void Seven()
	{
		GameConstantLocal.LevelId = 7;
		GameConstantLocal.parkingPosition = 11;
		Car2 ();
		LoadNextScene ();
	}

	public void Eight()
	{
		GameConstantLocal.LevelId = 8;
		GameConstantLocal.parkingPosition = 13;
		Car3 ();
		LoadNextScene ();
	}

	public void Nine()
	{
		GameConstantLocal.LevelId = 9;
		GameConstantLocal.parkingPosition = 25;
		Car4 ();
		LoadNextScene ();
	}

	public void Ten()
	{
		GameConstantLocal.LevelId = 10;
		GameConstantLocal.parkingPosition = 29;
		Car5 ();
		LoadNextScene ();
	}

	public void Eleven()
	{
		GameConstantLocal.LevelId = 11;
		GameConstantLocal.parkingPosition = 4;
		Car1 ();
		LoadNextScene ();
	}

	public void Twelve()
	{
		GameConstantLocal.LevelId = 12;
		GameConstantLocal.parkingPosition = 27;
		Car2 ();
		LoadNextScene ();
	}
	public void Thirteen()
	{
		GameConstantLocal.LevelId = 13;
		GameConstantLocal.parkingPosition = 9;
		Car3 ();
		LoadNextScene ();
	}

	public void Fourteen()
	{
		GameConstantLocal.LevelId = 14;
		GameConstantLocal.parkingPosition = 10;
		Car4 ();
		LoadNextScene ();
	}

	public void Fifteen()
	{
		GameConstantLocal.LevelId = 15;
		GameConstantLocal.parkingPosition = 22;
		Car5 ();
		LoadNextScene ();
	}

	public void Sixteen()
	{
		GameConstantLocal.LevelId = 16;
		GameConstantLocal.parkingPosition = 1;
		Car1 ();
		LoadNextScene ();
	}

	public void Seventeen()
	{
		GameConstantLocal.LevelId = 17;
		GameConstantLocal.parkingPosition = 6;
		Car2 ();
		LoadNextScene ();
	}

	public void Eighteen()
	{
		GameConstantLocal.LevelId = 18;
		GameConstantLocal.parkingPosition = 24;
		Car3 ();
		LoadNextScene ();
	}

	public void Nineteen()
	{
		GameConstantLocal.LevelId = 19;
		GameConstantLocal.parkingPosition = 4;
		Car4 ();
		LoadNextScene ();
	}

	public void Twenty()
	{
		GameConstantLocal.LevelId = 20;
		GameConstantLocal.parkingPosition = 14;
		Car5 ();
		LoadNextScene ();
	}

	public void TwentyOne()
	{
		GameConstantLocal.LevelId = 21;
		GameConstantLocal.parkingPosition = 20;
		Car1 ();
		LoadNextScene ();
	}

	public void TwentyTwo()
	{
		GameConstantLocal.LevelId = 22;
		GameConstantLocal.parkingPosition = 0;
		Car2 ();
		LoadNextScene ();
	}

	public void TwentyThree()
	{
		GameConstantLocal.LevelId = 23;
		GameConstantLocal.parkingPosition = 5;
		Car3 ();
		LoadNextScene ();
	}

	public void TwentyFour()
	{
		GameConstantLocal.LevelId = 24;
		GameConstantLocal.parkingPosition = 23;
		Car4 ();
		LoadNextScene ();
	}

	/// <summary>
	/// From level 25 on, no parkingPosition is written, so it keeps whatever value it held before.
	/// </summary>
	public void TwentyFive()
	{
		GameConstantLocal.LevelId = 25;
		Car5 ();
		LoadNextScene ();
	}

	public void TwentySix()
	{
		GameConstantLocal.LevelId = 26;
		Car1 ();
		LoadNextScene ();
	}
	public void TwentySeven()
	{
		GameConstantLocal.LevelId = 27;
		Car2 ();
		LoadNextScene ();
	}

	public void TwentyEight()
	{
		GameConstantLocal.LevelId = 28;
		Car3 ();
		LoadNextScene ();
	}

	public void TwentyNine()
	{
		GameConstantLocal.LevelId = 29;
		Car4 ();
		LoadNextScene ();
	}

	public void Thirty()
	{
		GameConstantLocal.LevelId = 30;
		Car5 ();
		LoadNextScene ();
	}

	public void ThirtyOne()
	{
		GameConstantLocal.LevelId = 31;
		Car1 ();
		LoadNextScene ();
	}

	public void ThirtyTwo()
	{
		GameConstantLocal.LevelId = 32;
		Car2 ();
		LoadNextScene ();
	}

	public void ThirtyThree()
	{
		GameConstantLocal.LevelId = 33;
		Car3 ();
		LoadNextScene ();
	}

	public void ThirtyFour()
	{
		GameConstantLocal.LevelId = 34;
		Car4 ();
		LoadNextScene ();
	}

	public void ThirtyFive()
	{
		GameConstantLocal.LevelId = 35;
		Car5 ();
		LoadNextScene ();
	}

	public void ThirtySix()
	{
		GameConstantLocal.LevelId = 36;
		Car1 ();
		LoadNextScene ();
	}

	public void ThirtySeven()
	{
		GameConstantLocal.LevelId = 37;
		Car2 ();
		LoadNextScene ();
	}

	public void ThirtyEight()
	{
		GameConstantLocal.LevelId = 38;
		Car3 ();
		LoadNextScene ();
	}

	public void ThirtyNine()
	{
		GameConstantLocal.LevelId = 39;
		Car4 ();
		LoadNextScene ();
	}

	public void Fourty()
	{
		GameConstantLocal.LevelId = 40;
		Car5 ();
		LoadNextScene ();
	}



	/// <summary>
	/// Each Car method stores an index from 0 to 4 under SelectedCar in PlayerPrefs, so the choice
	/// persists past this scene.
	/// </summary>
	public void Car1()
	{
		PlayerPrefs.SetInt ("SelectedCar", 0);
	}

	public void Car2()
	{
		PlayerPrefs.SetInt ("SelectedCar", 1);
	}

	public void Car3()
	{
		PlayerPrefs.SetInt ("SelectedCar", 2);
	}

	public void Car4()
	{
		PlayerPrefs.SetInt ("SelectedCar", 3);
	}

	public void Car5()
	{
		PlayerPrefs.SetInt ("SelectedCar", 4);
	}


	void LoadNextScene()
	{
		// The level number goes both into the event label and into its numeric value.
		gA.LogEvent ("Levels", "Level No. " + GameConstantLocal.LevelId, "Level Selection", GameConstantLocal.LevelId);

		buttonClick.Play ();

		// Tiers: levels 1 to 12 give 1, 13 to 18 give 2, and 19 to 24 give 3. Above 24,
		// spawnMovingCars is not written. Level 15 fails the first test and passes the second,
		// giving 2.
		if (GameConstantLocal.LevelId <= 12) {
			GameConstantLocal.spawnMovingCars = 1;
		} 
		else if (GameConstantLocal.LevelId <= 18) {
			GameConstantLocal.spawnMovingCars = 2;
		} 
		else if (GameConstantLocal.LevelId <= 24) {
			GameConstantLocal.spawnMovingCars = 3;
		}

		// Relies on the gameplay scene sitting right after this one in the build order.
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
	}

	public void OnClickBack()
	{
		buttonClick.Play ();
		// Returns to the scene just before this one in the build order.
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex - 1);
	}
}

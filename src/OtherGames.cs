/*
 * Shows one game from otherGamesData at a time, opens its store page when pressed, then moves to
 * the next entry. The current index lives in the OtherGames preference, so the rotation carries
 * across sessions, and IconActivation redraws the icon after each change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


[System.Serializable]
public class GamesData
{
	public string name;
	public string link;
	public Sprite icon;
}

public class OtherGames : MonoBehaviour {

	public AudioSource buttonClick;

	public GoogleAnalyticsV4 gA;

	public GamesData[] otherGamesData;

	// Use this for initialization
	void Awake () {
		// A saved index beyond a shorter list from an earlier build starts again at the first game.
		if (PlayerPrefs.GetInt ("OtherGames") >= otherGamesData.Length)
			PlayerPrefs.SetInt ("OtherGames", 0);
		IconActivation ();
	}

	public void otherGames()
	{
		buttonClick.Play ();

		gA.LogEvent ("Other Games", SceneManager.GetActiveScene ().name, otherGamesData[PlayerPrefs.GetInt ("OtherGames")].name, PlayerPrefs.GetInt ("OtherGames") + 1);

		Application.OpenURL ("market://details?id=" + otherGamesData[PlayerPrefs.GetInt ("OtherGames")].link);

		updatePlayerPrefs ();
	}

	void updatePlayerPrefs()
	{
		// Wraps to 0 after the last entry: with three games, index 2 goes back to 0.
		if (PlayerPrefs.GetInt ("OtherGames") == otherGamesData.Length - 1)
		{
			PlayerPrefs.SetInt ("OtherGames", 0);
		} 
		else 
		{
			PlayerPrefs.SetInt ("OtherGames", PlayerPrefs.GetInt ("OtherGames") + 1);

		}

		IconActivation ();
	}

	void IconActivation()
	{
		transform.GetChild (0).GetComponent<UnityEngine.UI.Image> ().sprite = otherGamesData[PlayerPrefs.GetInt ("OtherGames")].icon;
	}
}

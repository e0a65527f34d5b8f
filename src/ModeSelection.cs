using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Mode select, between the main menu and the garage. The mode chosen here decides which levels
/// LevelSelection shows and where GameOVer keeps the stars.
/// </summary>
public class ModeSelection : MonoBehaviour {

	public AudioSource buttonClick;

	public void OnClickNormal()
	{
		GameConstantLocal.gameMode = "NormalMode";
		buttonClick.Play ();
		LoadNextScene ();
	}

	public void OnClickAdventure()
	{
		GameConstantLocal.gameMode = "AdventureMode";
		buttonClick.Play ();
		LoadNextScene ();
	}

	public void LoadNextScene()
	{
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
	}
}

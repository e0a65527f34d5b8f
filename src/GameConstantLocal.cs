/*
 * Holds static fields shared by every script and kept across scene loads; ColorDetection, for
 * example, writes storeScene before switching scenes.
 */
using UnityEngine;

public class GameConstantLocal : MonoBehaviour
{

	public static int Race = 1;
	public static int LevelId = 1;
	/// <summary>
	/// Starts at -1, a value outside any child index.
	/// </summary>
	public static int parkingPosition = -1;
	public static int spawnMovingCars = 1;
	public static bool repair = false;

	public static bool playerStopping = false;

	public static int storeScene = 0;

	public static string gameMode;
	public static bool isEnd = false;

	public static float timer;
	public static bool timesUp;

	public static bool LevelCleared = false;

    public static int crashes;

    public static bool crashed;
	public static int life;

	public static bool showLocalAd = false;

}

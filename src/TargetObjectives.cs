using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The Level Manager. It holds the level's checkpoints in order, counts those reached, keeps the
/// time left in GameConstantLocal, and ends the level once with the game-over scene, which comes
/// directly after gameplay in build order.
/// </summary>
public class TargetObjectives : MonoBehaviour
{
	public Transform[] objectives;
	public float levelTime = 90;
	int reached = 0;
	bool ended = false;

	void Start ()
	{
		// Four lives, one per life icon that CollisionDetection hides from child 3 down.
		GameConstantLocal.life = 4;
		GameConstantLocal.LevelCleared = false;
		GameConstantLocal.timesUp = false;
		GameConstantLocal.crashed = false;
		GameConstantLocal.timer = levelTime;
	}

	void Update ()
	{
		if (ended) {
			return;
		}
		GameConstantLocal.timer -= Time.deltaTime;
		if (reached >= objectives.Length) {
			GameConstantLocal.LevelCleared = true;
		} else if (GameConstantLocal.timer <= 0) {
			GameConstantLocal.timer = 0;
			GameConstantLocal.timesUp = true;
		} else if (!GameConstantLocal.crashed) {
			return;
		}
		ended = true;
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
	}

	public void updateCount ()
	{
		reached++;
	}

	/// <summary>
	/// The first checkpoint still active (CollisionDetection hides one when it is reached), or null
	/// when none is left.
	/// </summary>
	public Transform getNextObjective ()
	{
		foreach (Transform objective in objectives) {
			if (objective.gameObject.activeSelf) {
				return objective;
			}
		}
		return null;
	}
}

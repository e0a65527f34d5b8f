using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CollisionDetection : MonoBehaviour
{
	/// <summary>
	/// Counts environment hits and is copied into GameConstantLocal.crashes after each one.
	/// </summary>
	int damage = 0;
	private bool Hit = false;
	public GameObject carHealth;
	public TargetObjectives t_obj;

	public AudioSource hitSound;

	void Start ()
	{
		GameConstantLocal.crashes = damage;
	}

	void OnTriggerEnter (Collider col)
	{
		Debug.Log ("Before Enter...");
		if (col.tag == "checkpoint") {
			col.gameObject.SetActive (false);
			t_obj.updateCount ();
		} else if (col.tag == "enviro") {
			// Hit stays true for one second via Wait, so further enviro contacts in that window
			// cost no life.
			if (!Hit) {
				hitSound.Play ();
				damage = damage + 1;
				Hit = true;
				StartCoroutine (Wait (1f));
				GameConstantLocal.crashes = damage;
				GameConstantLocal.life--;
				// Hides health icons from child 3 down to index life, e.g. life dropping to 2
				// hides children 3 and 2.
				for(var i = 3; i >= GameConstantLocal.life; i--){
					carHealth.transform.GetChild (i).gameObject.SetActive (false);
				}
				if (GameConstantLocal.life == 0) {
					GameConstantLocal.crashed = true;
				}
			}
		}
	}

	IEnumerator Wait(float w) {
		yield return new WaitForSeconds(w);
		// Re-arms damage detection once the delay ends.
		Hit = false;

	}

}

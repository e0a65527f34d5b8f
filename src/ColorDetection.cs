/*
 * Lets the player paint the selected car when a collider tagged "color" enters this object's
 * trigger. Each paint's unlock flag is kept in PlayerPrefs under its colour name. Touching an
 * unlocked paint recolours the material at index SelectedCar and shows the select button. Touching
 * a locked paint records its index in selectedColor, shows the unlock button, and calls SetPrice,
 * which caches currentColorPrice. Unlock compares that cached price with CurrentCash to open
 * either a confirm dialog or an insufficient-coins dialog. ConfirmPurchase deducts the price,
 * saves the flag, paints the material and reruns Start, so SetPrice must run before Unlock and
 * ConfirmPurchase.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ColorDetection : MonoBehaviour {
	
	/// <summary>
	/// One material per car, indexed by the PlayerPrefs "SelectedCar" value, so that value must
	/// stay within 0 to 4 for the recolour lines to find a material.
	/// </summary>
	public Material[] body_color = new Material[5];
	public AudioSource buttonClick;
	public GameObject Cars;
	public GameObject spinWheel;
	public GameObject selectButton, unlockButton;
	public GameObject priceData;
	public UnityEngine.UI.Text price;
	/// <summary>
	/// Written only by SetPrice; it keeps its last value, starting at 0, until a locked paint is
	/// touched.
	/// </summary>
	private int currentColorPrice;
	public GameObject dailog;
	public UnityEngine.UI.Text dailogText;
	public GameObject yesButton, noButton, okButton, StoreButton;
	/// <summary>
	/// Index 0 to 8 of the last locked paint touched, which ConfirmPurchase maps back to a
	/// PlayerPrefs key and a Color.
	/// </summary>
	private int selectedColor;
	public UnityEngine.UI.Text CurrentCash;

	void Start(){
		// Runs only while the StartingPaint key reads 0, which is the case on a save that has
		// never set it; the flag is then set so later Starts skip it.
		if(PlayerPrefs.GetInt("StartingPaint") == 0) {
			PlayerPrefs.SetInt ("StartingPaint", 1);
			body_color[0].color = Color.red;
			body_color[1].color = Color.yellow;
			body_color[2].color = Color.white;
			body_color[3].color = Color.red;
			body_color[4].color = Color.yellow;
		}

		CurrentCash.text = PlayerPrefs.GetInt ("CurrentCash").ToString ();	

		// Written as 1 on every Start, so red, white and yellow count as unlocked without any
		// purchase.
		PlayerPrefs.SetInt ("Red", 1);
		PlayerPrefs.SetInt ("White", 1);
		PlayerPrefs.SetInt ("Yellow", 1);

		// Child i of spinWheel matches paint index i, in the same order used by OnTriggerEnter,
		// SetPrice and ConfirmPurchase; its first child is hidden once that paint's key reads 1.
		if (PlayerPrefs.GetInt ("Red") == 1) {
			spinWheel.transform.GetChild (0).GetChild (0).gameObject.SetActive (false);		
		}

		if (PlayerPrefs.GetInt ("Magenta") == 1) {
			spinWheel.transform.GetChild (1).GetChild (0).gameObject.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("Green") == 1) {
			spinWheel.transform.GetChild (2).GetChild (0).gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Grey") == 1) {
			spinWheel.transform.GetChild (3).GetChild (0).gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Cyan") == 1) {
			spinWheel.transform.GetChild (4).GetChild (0).gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Blue") == 1) {
			spinWheel.transform.GetChild (5).GetChild (0).gameObject.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Black") == 1) {
			spinWheel.transform.GetChild (6).GetChild (0).gameObject.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("White") == 1) {
			spinWheel.transform.GetChild (7).GetChild (0).gameObject.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("Yellow") == 1) {
			spinWheel.transform.GetChild (8).GetChild (0).gameObject.SetActive (false);
		}

	}

	void Update () {
	}
	
	 /// <summary>
	 /// Paints are matched by exact lowercase object name, and a "color"-tagged collider with any
	 /// other name does nothing; "KG" only shows the select button without changing any colour.
	 /// </summary>
	 void OnTriggerEnter(Collider col){
		Debug.Log ("Before Enter...");
		if (col.tag == "color") {
			if (col.gameObject.name == "red") {
				if (PlayerPrefs.GetInt ("Red") == 1) {
					// Changes the shared material itself, so every renderer using that material
					// changes colour too.
					body_color[PlayerPrefs.GetInt("SelectedCar")].color = Color.red;
					ColorUnlocked (0);
				} else {
					ColorLocked (0);
					SetPrice (0);
				}
			} else if (col.gameObject.name == "magenta") {
				if(PlayerPrefs.GetInt("Magenta") == 1) {
				body_color[PlayerPrefs.GetInt("SelectedCar")].color = Color.magenta;
				ColorUnlocked (1);
			} else {
				ColorLocked (1);
				SetPrice (1);
			} 
			}
			else if (col.gameObject.name == "green") {
			if(PlayerPrefs.GetInt("Green") == 1) {
				body_color[PlayerPrefs.GetInt("SelectedCar")].color = Color.green;
				ColorUnlocked (2);
			} else {
				ColorLocked (2);
				SetPrice (2);
			}
			}
			else if (col.gameObject.name == "grey") {
			if(PlayerPrefs.GetInt("Grey") == 1) {
				body_color[PlayerPrefs.GetInt("SelectedCar")].color = Color.grey;
				ColorUnlocked (3);
			} else {
				ColorLocked (3);
				SetPrice (3);
			}
			}
			else if (col.gameObject.name == "cyan") {
			if(PlayerPrefs.GetInt("Cyan") == 1) {
				body_color[PlayerPrefs.GetInt("SelectedCar")].color = Color.cyan;
				ColorUnlocked (4);
			} else {
				ColorLocked (4);
				SetPrice (4);
			}
			}
			else if (col.gameObject.name == "blue") {
			if(PlayerPrefs.GetInt("Blue") == 1) {
				body_color[PlayerPrefs.GetInt("SelectedCar")].color = Color.blue;
				ColorUnlocked (5);
			} else {
				ColorLocked (5);
				SetPrice (5);
			}
			}
			else if (col.gameObject.name == "black") {
			if(PlayerPrefs.GetInt("Black") == 1) {
				body_color[PlayerPrefs.GetInt("SelectedCar")].color = Color.black;
				ColorUnlocked (6);
			} else {
				ColorLocked (6);
				SetPrice (6);
			}
			}
			else if (col.gameObject.name == "white") {
			if(PlayerPrefs.GetInt("White") == 1) {
				body_color[PlayerPrefs.GetInt("SelectedCar")].color = Color.white;
				ColorUnlocked (7);
			} else {
				ColorLocked (7);
				SetPrice (7);
			}
			}
			else if (col.gameObject.name == "yellow") {
			if(PlayerPrefs.GetInt("Yellow") == 1) {
				body_color[PlayerPrefs.GetInt("SelectedCar")].color = Color.yellow;
				ColorUnlocked (8);
			} else {
				ColorLocked (8);
				SetPrice (8);
			}
			} else if (col.gameObject.name == "KG") {
				ColorUnlocked (9);
			}
		}
	}

	void ColorLocked(int color) {
		selectedColor = color;
		selectButton.SetActive (false);
		unlockButton.SetActive (true);
	}

	/// <summary>
	/// Hides priceData so that a price left over from an earlier locked paint is not still showing.
	/// </summary>
	void ColorUnlocked(int color) {
		selectButton.SetActive (true);
		unlockButton.SetActive (false);
		priceData.SetActive (false);
	}

	void SetPrice(int color) {
		// Maps the paint index to its cost; for example, "cyan" passes 4, giving 120000. Indices
		// 0, 7 and 8 cost 0, and an index outside 0 to 8 leaves currentColorPrice unchanged while
		// priceData is still shown.
		switch(color) {

		case 0: 
			currentColorPrice = 0;
			price.text = currentColorPrice.ToString ();
			break;

		case 1: 
			currentColorPrice = 5000;
			price.text = currentColorPrice.ToString ();
			break;

		case 2: 
			currentColorPrice = 20000;
			price.text = currentColorPrice.ToString ();
			break;

		case 3: 
			currentColorPrice = 44000;
			price.text = currentColorPrice.ToString ();
			break;

		case 4: 
			currentColorPrice = 120000;
			price.text = currentColorPrice.ToString ();
			break;

		case 5: 
			currentColorPrice = 200000;
			price.text = currentColorPrice.ToString ();
			break;

		case 6: 
			currentColorPrice = 450000;
			price.text = currentColorPrice.ToString ();
			break;

		case 7: 
			currentColorPrice = 0;
			price.text = currentColorPrice.ToString ();
			break;

		case 8: 
			currentColorPrice = 0;
			price.text = currentColorPrice.ToString ();
			break;
		
		}
		priceData.SetActive (true);
	}

	/// <summary>
	/// Hides the selected car's model while the dialog is up; CancelPurchase reactivates it.
	/// </summary>
	public void Unlock () {
		buttonClick.Play ();
		Cars.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.SetActive (false);
		// Equal cash counts as enough: with exactly 5000 coins, magenta at 5000 goes to the
		// confirmation dialog.
		if (currentColorPrice <= PlayerPrefs.GetInt ("CurrentCash")) {
			dailogText.text = "Are You Sure You Want to Unlock this Paint?";
			dailog.SetActive (true);
			yesButton.SetActive (true);
			noButton.SetActive (true);
		} else if (currentColorPrice > PlayerPrefs.GetInt ("CurrentCash")) {
			dailogText.text = "You don't have Sufficient Coins to Unlock this Paint";
			dailog.SetActive (true);
			yesButton.SetActive (false);
			noButton.SetActive (false);
			okButton.SetActive (true);
			StoreButton.SetActive (true);
		}
	}

	public void ConfirmPurchase() {
		buttonClick.Play ();
		// The balance is not checked again here, so this step depends on Unlock having compared
		// it; for example, 50000 cash minus green's 20000 stores 30000.
		PlayerPrefs.SetInt ("CurrentCash", PlayerPrefs.GetInt ("CurrentCash") - currentColorPrice);
		dailogText.text = "You Have Successfully Unlocked the Paint";
		dailog.SetActive (true);

		yesButton.SetActive (false);
		noButton.SetActive (false);
		okButton.SetActive (true);
		if(selectedColor == 0) {
			PlayerPrefs.SetInt ("Red", 1);
			body_color[PlayerPrefs.GetInt("SelectedCar")].color = Color.red;
		}
		if(selectedColor == 1) {
			PlayerPrefs.SetInt ("Magenta", 1);
			body_color[PlayerPrefs.GetInt("SelectedCar")].color = Color.magenta;
		}

		if(selectedColor == 2) {
			PlayerPrefs.SetInt ("Green", 1);
			body_color[PlayerPrefs.GetInt("SelectedCar")].color = Color.green;
		}

		if(selectedColor == 3) {
			PlayerPrefs.SetInt ("Grey", 1);
			body_color[PlayerPrefs.GetInt("SelectedCar")].color = Color.grey;
		}

		if(selectedColor == 4) {
			PlayerPrefs.SetInt ("Cyan", 1);
			body_color[PlayerPrefs.GetInt("SelectedCar")].color = Color.cyan;
		}
		if(selectedColor == 5) {
			PlayerPrefs.SetInt ("Blue", 1);
			body_color[PlayerPrefs.GetInt("SelectedCar")].color = Color.blue;
		}

		if(selectedColor == 6) {
			PlayerPrefs.SetInt ("Black", 1);
			body_color[PlayerPrefs.GetInt("SelectedCar")].color = Color.black;
		}

		if(selectedColor == 7) {
			PlayerPrefs.SetInt ("White", 1);
			body_color[PlayerPrefs.GetInt("SelectedCar")].color = Color.white;
		}

		if(selectedColor == 8) {
			PlayerPrefs.SetInt ("Yellow", 1);
			body_color[PlayerPrefs.GetInt("SelectedCar")].color = Color.yellow;
		}
		// Rerunning Start rereads every unlock flag, hides the marker for the paint just bought,
		// and refreshes the CurrentCash text with the reduced balance.
		Start ();
		ColorUnlocked (selectedColor);
	}

	/// <summary>
	/// Restores the car model hidden by Unlock and closes every dialog button except StoreButton.
	/// </summary>
	public void CancelPurchase() {
		buttonClick.Play ();
		Cars.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.SetActive (true);
		dailog.SetActive (false);
		yesButton.SetActive (false);
		noButton.SetActive (false);
		okButton.SetActive (false);
	}

	public void OnClickStore(){
		buttonClick.Play ();
		// Records the current scene's build index in the shared static field before loading the
		// scene at build index 7.
		GameConstantLocal.storeScene = SceneManager.GetActiveScene().buildIndex;
		SceneManager.LoadScene (7);
	}
}

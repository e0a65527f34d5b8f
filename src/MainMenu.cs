/*
 * Runs the main menu. Awake prepares ads and the Facebook SDK. Start sets up a repeating
 * notification, the banner, the sound icon and a one-time starting cash grant. Button presses are
 * routed to scenes, links and the rewarded video. Rewarded video results arrive through static
 * flags on AdsManagerKG, which Update polls each frame and hands to RewardedVideoStatus, which
 * pays rewardedCash into the CurrentCash preference. Banner and interstitial calls happen only
 * while the Ads preference is 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

	public GameObject SoundCross;
	public AudioSource buttonClick;
	public GameObject removeAds;
	public GameObject restore;
	private string rewardedText;
	private int rewardedCash;
	public GameObject reward;
	public GoogleAnalyticsV4 gA;

	void Awake()
	{
		if (PlayerPrefs.GetInt ("Ads") == 0)
		{
			AdsManagerKG.FetchStaticInterstitial();
		}

		// The rewarded video is fetched whatever the Ads preference holds.
		AdsManagerKG.FetchRewardedVideoInterstitial();

		if (!Facebook.Unity.FB.IsInitialized) {
			// Initialize the Facebook SDK
			Facebook.Unity.FB.Init(InitCallback, OnHideUnity);
		} else {
			// Already initialized, signal an app activation App Event
			Facebook.Unity.FB.ActivateApp();
		}
	}

	// Use this for initialization
	void Start () 
	{
		LocalNotification.SendRepeatingNotification (1, 86400, 0, "Come Back HEY!", "Want to Earn some extra CASH ?", new Color32 (0, 0, 0, 0), true, true, true, "app_icon");

		if (PlayerPrefs.GetInt ("Ads") == 0)
		{
			AdsManagerKG.ShowBanner();
		}		
		
		// The same amount is used for the payout and the message, so 1150 added to a balance of
		// 5000 gives 6150.
		rewardedCash = 1150;
		rewardedText = "You Have Successfully Earned: " + rewardedCash + " Coins.";

		// Only volumes of exactly 0 or 1 change the icon; any other value leaves SoundCross as it
		// is.
		if (AudioListener.volume == 0) 
		{
			SoundCross.SetActive (true);
		} 
		else if (AudioListener.volume == 1) 
		{
			SoundCross.SetActive(false);
		}

		// StartingReward marks the grant as given, so 5000 is written only on the first Start, and
		// it replaces CurrentCash rather than adding to it.
		if (PlayerPrefs.GetInt ("StartingReward") == 0)
		{
			PlayerPrefs.SetInt("StartingReward", 1);
			PlayerPrefs.SetInt("CurrentCash", 5000);
		}
	}

	void Update()
	{
		// The activeSelf check makes this run once after Ads becomes 1, not on every frame.
		if (PlayerPrefs.GetInt ("Ads") == 1 && removeAds.activeSelf) 
		{
			removeAds.SetActive (false);
			restore.SetActive (false);
		}

		// The callback flag is cleared before handling, so each callback is handled once. The
		// completed flag is cleared afterwards, so a later callback starts from false.
		if (AdsManagerKG.rewardedVideoCallBackReturned) 
		{
			AdsManagerKG.rewardedVideoCallBackReturned = false;
			RewardedVideoStatus (AdsManagerKG.rewardedVideoCompleted);
			AdsManagerKG.rewardedVideoCompleted = false;
		}
	}

	public void OnClickStore()
	{
		gA.LogEvent ("Store", "Button Pressed", "From Main Menu", 1);

		buttonClick.Play ();
		// storeScene records the scene the store was opened from before scene 7 is loaded.
		GameConstantLocal.storeScene = SceneManager.GetActiveScene ().buildIndex;
		SceneManager.LoadScene (7);
	}

	public void OnClickPlay()
	{
		buttonClick.Play ();
		LoadNextScene ();
	}

	public void OnClickMoreGames()
	{
		gA.LogEvent ("More Games", "Button Pressed", "From Main Menu", 1);

		buttonClick.Play ();

		Application.OpenURL ("market://search?q=pub:Example+Studio");
	}

	public void onClickSound()
	{
		buttonClick.Play ();

		// Toggles between exactly 1 and 0; with any other volume a press only plays the click.
		if (AudioListener.volume == 1) 
		{
			SoundCross.SetActive (true);
			AudioListener.volume = 0;
		} 
		else if (AudioListener.volume == 0) 
		{
			SoundCross.SetActive(false);
			AudioListener.volume = 1;
		}
	}

	public void onClickFacebook()
	{
		gA.LogEvent ("Facebook Page", "Button Pressed", "From Main Menu", 1);

		buttonClick.Play ();

		Application.OpenURL ("https://www.facebook.com/ExampleStudio/");
	}

	public void onClickTweeter()
	{
		gA.LogEvent ("Tweeter Page", "Button Pressed", "From Main Menu", 1);

		buttonClick.Play ();

		Application.OpenURL ("https://twitter.com/ExampleStudio");
	}

	public void onClickExit()
	{
		buttonClick.Play ();
		Application.Quit ();
	}

	public void LoadNextScene()
	{
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
	}

	public void LoadPreviousScene()
	{
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex - 1);
	}

	/// <summary>
	/// Called by FB.Init when it finishes; only a successful init sends the activation event.
	/// </summary>
	void InitCallback() {
			if (Facebook.Unity.FB.IsInitialized) {
				// Signal an app activation App Event
				Facebook.Unity.FB.ActivateApp ();
			} else {
				Debug.Log ("Failed to Initialize the Facebook SDK");
			}
		}

	void OnHideUnity(bool isGameShown) {
			if (!isGameShown) {
				// Pause the game - we will need to hide
				Time.timeScale = 0;
			} else {
				// Resume the game - we're getting focus again
				Time.timeScale = 1;
			}
		}

	public void onClickRewardedVideo()
	{
		// Availability is refreshed before rewardedVideoAvailability is read below.
		AdsManagerKG.CheckRewardedVideoInterstitialAvailablity ();

		gA.LogEvent ("Rewarded Video", "Button Pressed", "From Main Menu", 1);

		Time.timeScale = 1;
		if (AdsManagerKG.rewardedVideoAvailability) 
		{
			AdsManagerKG.ShowRewardedVideoInterstitial ();
			gA.LogEvent ("Rewarded Video", "Available", "From Main Menu", 2);
		} 
		else 
		{
			// The panel's first child holds two Text children, a title and a body, which are
			// reused for both the failure and the success message.
			reward.transform.GetChild (0).GetChild (0).GetComponent<UnityEngine.UI.Text> ().text = "Sorry!";
			reward.transform.GetChild (0).GetChild (1).GetComponent<UnityEngine.UI.Text> ().text = "No Offers Currently Available";
			reward.SetActive (true);
			gA.LogEvent ("Rewarded Video", "UnAvailable", "From Main Menu", 3);
		}
	}

	public void CloseReward()
	{
		reward.SetActive (false);
	}

	void RewardedVideoStatus(bool completed)
	{
		//if rewarded video is complete, the player is rewarded coins
		if (completed) 
		{
			gA.LogEvent ("Rewarded Video", "Complete", "From Main Menu", 4);
			PlayerPrefs.SetInt ("CurrentCash", PlayerPrefs.GetInt ("CurrentCash") + rewardedCash);
			reward.transform.GetChild (0).GetChild (0).GetComponent<UnityEngine.UI.Text> ().text = "Congrats!";
			reward.transform.GetChild (0).GetChild (1).GetComponent<UnityEngine.UI.Text> ().text = rewardedText;
			reward.SetActive (true);
		} 
		else 
		{
			gA.LogEvent ("Rewarded Video", "Incomplete", "From Main Menu", 5);
		}
            // Fetches the next video whether or not this one was completed, so the button can
            // offer another.
            AdsManagerKG.FetchRewardedVideoInterstitial();

	}
}

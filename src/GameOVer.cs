/*
 * Drives the results screen shown after a level ends, using the static state in GameConstantLocal
 * to pick the times-up, crashed, level-cleared or all-levels-cleared panel. On a clear, Start
 * calls updateStars, then updateScores, then rateUsPopUp: stars and their cash reward are stored
 * per level, the bonus total is added to the saved cash, and a rate prompt may appear. Update
 * polls flags on AdsManagerKG to learn when a rewarded video has finished, then pays out through
 * RewardedVideoStatus. Button handlers set up the next or repeated level, changing LevelId, the
 * selected car and the parking spot before the gameplay scene loads.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOVer : MonoBehaviour
{
    /// <summary>
    /// Start activates exactly one of these result panels: timesUp, crashed, or levelCleared /
    /// AllLevelsCleared.
    /// </summary>
    public GameObject timesUp;
    public GameObject levelCleared;
    public GameObject crashed;
    public AudioSource buttonClick;
    public GameObject loadingScreen;
    public GameObject AllLevelsCleared;
    public GameObject rateUsScreen;
    public GameObject missionScreen;
    public Text winBonus;
    public Text carHealthBonus;
    public Text timeBonus;
    public Text total;
    public Text currentCash;
    /// <summary>
    /// Score parts. starReward is set only by updateStars, so it stays 0 unless updateStars runs
    /// before updateScores.
    /// </summary>
    int winBonusInt;
    int carHealthBonusInt;
    int timeBonusint;
    int totalInt;
    int starReward;
    int starsEarned;
    public GameObject stars;
    /// <summary>
    /// Looked up by name in Start and played only if an object called MenuSound exists in the
    /// loaded scenes.
    /// </summary>
    GameObject menuSound;
    public GameObject localAd;

    public GameObject removeAds;
    public GameObject removeAds_summary;

    public GameObject rewardedVideoButton;
    public GameObject reward;
    public GoogleAnalyticsV4 gA;

    /// <summary>
    /// Ad prefetching happens in Awake so the ads are being loaded before any button handler tries
    /// to show them.
    /// </summary>
    private void Awake()
    {
        if (PlayerPrefs.GetInt("Ads") == 0) // 0 = false , 1= true
        {
            AdsManagerKG.FetchStaticInterstitial();
            AdsManagerKG.FetchVideoInterstitial();
        }
        // The rewarded video is fetched whatever the Ads setting is, so the reward button still
        // works after the Ads pref is set to 1.
        AdsManagerKG.FetchRewardedVideoInterstitial();
    }

    void Start()
    {
        if (PlayerPrefs.GetInt("Ads") == 0) // 0 = false , 1= true
        {
        // The cross-promotion panel appears only while the Ads pref is 0, the promoted app has no
        // launch intent on the device, and showLocalAd is still true.
        if (!IsAppInstalled("com.koolgames.flying.saucer.universe.games.two.android") && GameConstantLocal.showLocalAd)
        {
            AdsManagerKG.HideBanner();
            gA.LogEvent("Flying Saucer Universe Games 2 Ad", "Displayed", "at Game Over", 1);
            localAd.SetActive(true);
            // Cleared after one showing, so later results screens fall through to the banner while
            // the flag stays false.
            GameConstantLocal.showLocalAd = false;
        }
        else
        {
            AdsManagerKG.ShowBanner();
        }
            
        }
        menuSound = GameObject.Find("MenuSound");
        if (menuSound)
        {
            menuSound.GetComponent<AudioSource>().Play();
        }

        // timesUp is checked first, so it wins even if LevelCleared is also set. The crashed panel
        // is the fallback when neither flag is true.
        if (GameConstantLocal.timesUp)
        {
            timesUp.SetActive(true);
        }
        else if (GameConstantLocal.LevelCleared)
        {
            
            if (GameConstantLocal.gameMode == "NormalMode")
            {
                // LevelId 24 is the last Normal level. Clearing it shows the all-levels panel
                // instead of the ordinary cleared panel.
                if (GameConstantLocal.LevelId == 24)
                {
                    AllLevelsCleared.SetActive(true);
                }
                else
                {
                    levelCleared.SetActive(true);
                }
            }
            else if (GameConstantLocal.gameMode == "AdventureMode")
            {
                // Adventure levels use LevelId 25 to 40, so 40 is the last one.
                if (GameConstantLocal.LevelId == 40)
                {
                    AllLevelsCleared.SetActive(true);
                }
                else
                {
                    levelCleared.SetActive(true);
                }

            }
            
            // Order matters: updateScores reads starReward, which updateStars sets.
            updateStars();
            updateScores();
            rateUsPopUp();
        }
        else
        {
            
            crashed.SetActive(true);
        }
        currentCash.text = "x " + PlayerPrefs.GetInt("CurrentCash");
    }

    private void Update()
    {
        // Refreshed every frame so a rewarded-video payout or any other change to the saved cash
        // appears at once.
        currentCash.text = "x " + PlayerPrefs.GetInt("CurrentCash");

        // Once the Ads pref reads 1, both remove-ads buttons are hidden. The activeSelf check
        // means this happens only once.
        if (PlayerPrefs.GetInt("Ads") == 1)
            if (removeAds.activeSelf)
            {
                removeAds.SetActive(false);
                removeAds_summary.SetActive(false);
            }

        // The flag is cleared before the result is handled, so each callback pays out once.
        // Completion is reset so a later callback can't reuse a stale true.
        if (AdsManagerKG.rewardedVideoCallBackReturned)
        {
            AdsManagerKG.rewardedVideoCallBackReturned = false;
            RewardedVideoStatus(AdsManagerKG.rewardedVideoCompleted);
            AdsManagerKG.rewardedVideoCompleted = false;
        }
    }

    /// <summary>
    /// Computes the bonus total and adds it to the saved cash. For example, Normal LevelId 5 with 3
    /// stars gives 600 + 5*2500 = 13100; life 3 gives 150; timer 62.7 gives 62*5 = 310; the total
    /// is 13560.
    /// </summary>
    public void updateScores()
    {
        if (GameConstantLocal.gameMode == "NormalMode")
        {
            winBonusInt = 600 + GameConstantLocal.LevelId * starReward;
        }
        else if (GameConstantLocal.gameMode == "AdventureMode")
        {
            // Adventure LevelIds are shifted by 24, so LevelId 30 counts as level 6 and earns 600
            // + 6*starReward.
            winBonusInt = 600 + (GameConstantLocal.LevelId - 24) * starReward;
        }
        winBonus.text = winBonusInt.ToString();
        carHealthBonusInt = GameConstantLocal.life * 50;
        carHealthBonus.text = carHealthBonusInt.ToString();
        // Only whole seconds count: the remaining time is floored before the 5-per-second rate is
        // applied.
        timeBonusint = (Mathf.FloorToInt(GameConstantLocal.timer)) * 5;
        timeBonus.text = timeBonusint.ToString();
        totalInt = winBonusInt + carHealthBonusInt + timeBonusint;
        total.text = totalInt.ToString();
        // This adds to persistent cash each time it runs. Start calls it once per level clear.
        PlayerPrefs.SetInt("CurrentCash", PlayerPrefs.GetInt("CurrentCash") + totalInt);
        currentCash.text = "x " + PlayerPrefs.GetInt("CurrentCash");
        // The mission summary opens after the totals are written, and onClickMissionCross closes
        // it.
        missionScreen.SetActive(true);
    }

    /// <summary>
    /// Sets the star tier from the remaining timer and the crash count. timer 65 with 0 crashes
    /// gives 3 stars and 2500. timer 50 with 1 crash gives 2 stars and 2000. Any other pair, such
    /// as timer 50 with 0 crashes, gives 1 star and 1500.
    /// </summary>
    public void updateStars()
    {
        if ((GameConstantLocal.timer > 59) && (GameConstantLocal.crashes == 0))
        {
            starReward = 2500;
            starsEarned = 3;
        }
        else if ((GameConstantLocal.timer > 44) && (GameConstantLocal.crashes == 1))
        {

            starReward = 2000;
            starsEarned = 2;

        }
        else
        {

            starReward = 1500;
            starsEarned = 1;
        }

        if (GameConstantLocal.gameMode == "NormalMode")
        {
            // Normal stars are stored under zero-based keys (LevelId 1 maps to index 0). A lower
            // result never overwrites a better saved score.
            if (PlayerPrefs.GetInt("NormanStars" + (GameConstantLocal.LevelId - 1)) < starsEarned)
            {
                PlayerPrefs.SetInt("NormanStars" + (GameConstantLocal.LevelId - 1), starsEarned);
            }
            // Progress unlocks level selection's buttons up to the level cleared.
            if (PlayerPrefs.GetInt("NormalLevel") < GameConstantLocal.LevelId)
            {
                PlayerPrefs.SetInt("NormalLevel", GameConstantLocal.LevelId);
            }
        }
        else if (GameConstantLocal.gameMode == "AdventureMode")
        {
            // Adventure star keys subtract 25, so LevelId 25 to 40 map to indexes 0 to 15.
            // Progress in AdventureLevel is stored one-based, as LevelId - 24.
            if (PlayerPrefs.GetInt("AdventureStars" + (GameConstantLocal.LevelId - 25)) < starsEarned)
            {
                PlayerPrefs.SetInt("AdventureStars" + (GameConstantLocal.LevelId - 25), starsEarned);
            }
            if (PlayerPrefs.GetInt("AdventureLevel") < GameConstantLocal.LevelId - 24)
            {
                PlayerPrefs.SetInt("AdventureLevel", GameConstantLocal.LevelId - 24);
            }
        }

        // Stars are the children at indexes 3, 4 and 5 of the stars object, turned on one per
        // earned star. Children 0 to 2 are never touched here.
        for (int i = 1; i <= starsEarned; i++)
        {
            stars.transform.GetChild(i + 2).gameObject.SetActive(true);
        }

    }

    public void LoadNextScene()
    {
        // Moves to the next scene in build order.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    /// <summary>
    /// Reloads the scene just before this one in build order, after writing the setup for the
    /// current LevelId. Both Next and Restart route through here.
    /// </summary>
    public void LoadPreviousScene()
    {
        // SceneManager.LoadScene completes on the next frame, so the PlayerPrefs and static writes
        // below still happen before the gameplay scene starts.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);

        // The car cycles through Car1 to Car5 as the SelectedCar index (LevelId - 1) % 5. For
        // example, LevelId 26 gives 25 % 5 = 0, which is Car1. Only levels 1 to 24 also set
        // parkingPosition.
        if (GameConstantLocal.LevelId == 1)
        {
            GameConstantLocal.parkingPosition = 20;
            Car1();
        }
        else if (GameConstantLocal.LevelId == 2)
        {
            GameConstantLocal.parkingPosition = 16;
            Car2();
        }
        else if (GameConstantLocal.LevelId == 3)
        {
            GameConstantLocal.parkingPosition = 25;
            Car3();
        }
        else if (GameConstantLocal.LevelId == 4)
        {
            GameConstantLocal.parkingPosition = 28;
            Car4();
        }
        else if (GameConstantLocal.LevelId == 5)
        {
            GameConstantLocal.parkingPosition = 14;
            Car5();
        }
        else if (GameConstantLocal.LevelId == 6)
        {
            GameConstantLocal.parkingPosition = 25;
            Car1();
        }
        else if (GameConstantLocal.LevelId == 7)
        {
            GameConstantLocal.parkingPosition = 11;
            Car2();
        }
        else if (GameConstantLocal.LevelId == 8)
        {
            GameConstantLocal.parkingPosition = 13;
            Car3();
        }
        else if (GameConstantLocal.LevelId == 9)
        {
            GameConstantLocal.parkingPosition = 25;
            Car4();
        }
        else if (GameConstantLocal.LevelId == 10)
        {
            GameConstantLocal.parkingPosition = 29;
            Car5();
        }
        else if (GameConstantLocal.LevelId == 11)
        {
            GameConstantLocal.parkingPosition = 4;
            Car1();
        }
        else if (GameConstantLocal.LevelId == 12)
        {
            GameConstantLocal.parkingPosition = 27;
            Car2();
        }
        else if (GameConstantLocal.LevelId == 13)
        {
            GameConstantLocal.parkingPosition = 9;
            Car3();
        }
        else if (GameConstantLocal.LevelId == 14)
        {
            GameConstantLocal.parkingPosition = 10;
            Car4();
        }
        else if (GameConstantLocal.LevelId == 15)
        {
            GameConstantLocal.parkingPosition = 22;
            Car5();
        }
        else if (GameConstantLocal.LevelId == 16)
        {
            GameConstantLocal.parkingPosition = 1;
            Car1();
        }
        else if (GameConstantLocal.LevelId == 17)
        {
            GameConstantLocal.parkingPosition = 6;
            Car2();
        }
        else if (GameConstantLocal.LevelId == 18)
        {
            GameConstantLocal.parkingPosition = 24;
            Car3();
        }
        else if (GameConstantLocal.LevelId == 19)
        {
            GameConstantLocal.parkingPosition = 4;
            Car4();
        }
        else if (GameConstantLocal.LevelId == 20)
        {
            GameConstantLocal.parkingPosition = 14;
            Car5();
        }
        else if (GameConstantLocal.LevelId == 21)
        {
            GameConstantLocal.parkingPosition = 20;
            Car1();
        }
        else if (GameConstantLocal.LevelId == 22)
        {
            GameConstantLocal.parkingPosition = 0;
            Car2();
        }
        else if (GameConstantLocal.LevelId == 23)
        {
            GameConstantLocal.parkingPosition = 5;
            Car3();
        }
        else if (GameConstantLocal.LevelId == 24)
        {
            GameConstantLocal.parkingPosition = 23;
            Car4();
        }
        else if (GameConstantLocal.LevelId == 25)
        {

            // Adventure levels set no parkingPosition, so the value from the last Normal setup
            // carries over. Any LevelId outside 1 to 40 changes nothing.
            Car5();
        }
        else if (GameConstantLocal.LevelId == 26)
        {

            Car1();
        }
        else if (GameConstantLocal.LevelId == 27)
        {

            Car2();
        }
        else if (GameConstantLocal.LevelId == 28)
        {

            Car3();
        }
        else if (GameConstantLocal.LevelId == 29)
        {

            Car4();
        }
        else if (GameConstantLocal.LevelId == 30)
        {

            Car5();
        }
        else if (GameConstantLocal.LevelId == 31)
        {

            Car1();
        }
        else if (GameConstantLocal.LevelId == 32)
        {

            Car2();
        }
        else if (GameConstantLocal.LevelId == 33)
        {

            Car3();
        }
        else if (GameConstantLocal.LevelId == 34)
        {

            Car4();
        }
        else if (GameConstantLocal.LevelId == 35)
        {

            Car5();
        }
        else if (GameConstantLocal.LevelId == 36)
        {

            Car1();
        }
        else if (GameConstantLocal.LevelId == 37)
        {

            Car2();
        }
        else if (GameConstantLocal.LevelId == 38)
        {

            Car3();
        }
        else if (GameConstantLocal.LevelId == 39)
        {

            Car4();
        }
        else if (GameConstantLocal.LevelId == 40)
        {

            Car5();
        }
    }

    public void OnClickNext()
    {
        buttonClick.Play();
        // LevelId is advanced before the log and the scene setup, so both describe the level about
        // to be played. After level 24 this moves into Adventure's 25.
        GameConstantLocal.LevelId++;
        gA.LogEvent("Next", "Level No. " + GameConstantLocal.LevelId, "From Game Over", GameConstantLocal.LevelId);
        if (PlayerPrefs.GetInt("Ads") == 0) // 0 = false , 1= true
        {
            AdsManagerKG.ShowStaticInterstitial();
            AdsManagerKG.HideBanner();
        }
        loadingScreen.SetActive(true);
        LoadPreviousScene();
    }
    public void OnClickRestart()
    {
        buttonClick.Play();
        gA.LogEvent("Restart", "Level No. " + GameConstantLocal.LevelId, "From Game Over", GameConstantLocal.LevelId);
        if (PlayerPrefs.GetInt("Ads") == 0) // 0 = false , 1= true
        {
            AdsManagerKG.ShowStaticInterstitial();
            AdsManagerKG.HideBanner();
        }
        loadingScreen.SetActive(true);
        // Restart leaves LevelId as it is, so the same car and parking spot are set up again.
        LoadPreviousScene();
    }

    /// <summary>
    /// RateUs works as a countdown. 0 becomes 1 without a prompt. 1 shows the prompt. 2 or 3 count
    /// down by one. 4 or more means never ask again.
    /// </summary>
    public void rateUsPopUp()
    {

        if (PlayerPrefs.GetInt("RateUs") < 4)
            if (PlayerPrefs.GetInt("RateUs") == 0)
            {

                PlayerPrefs.SetInt("RateUs", PlayerPrefs.GetInt("RateUs") + 1);
            }
            else if (PlayerPrefs.GetInt("RateUs") == 1)
            {

                rateUsScreen.SetActive(true);
            }
            else
            {

                // After Later sets 3, the next two level clears count 3 to 2 and then 2 to 1, and
                // the third clear shows the prompt again.
                PlayerPrefs.SetInt("RateUs", PlayerPrefs.GetInt("RateUs") - 1);
            }


    }

    public void OnClickRateUS()
    {
        gA.LogEvent("Rate Us", "Button Pressed", "From Game Over", 2);
        buttonClick.Play();
        // Setting 4 moves the counter past every branch of rateUsPopUp, so the prompt never
        // returns.
        PlayerPrefs.SetInt("RateUs", 4);
        GoTORateUSLink();
    }
    public void onClickRateUsYes()
    {
        gA.LogEvent("Rate Us", "Button Pressed", "From Game Over PopUp", 1);
        buttonClick.Play();
        rateUsScreen.SetActive(false);
        PlayerPrefs.SetInt("RateUs", 4);
        GoTORateUSLink();
    }
    public void onClickRateUsLater()
    {
        buttonClick.Play();
        PlayerPrefs.SetInt("RateUs", 3);
        rateUsScreen.SetActive(false);


    }

    public void GoTORateUSLink()
    {
        // A market: URI opens the app store listing on Android.
        Application.OpenURL("market://details?id=com.koolgames.multi.level.car.parking.android");

    }

    public void onClickMissionCross()
    {
        buttonClick.Play();
        missionScreen.SetActive(false);
    }

    public void OnClickMoreGames()
    {
        buttonClick.Play();
        Application.OpenURL("market://search?q=pub:Privevio+Games");

    }

    public void OnClickSelectMode()
    {
        gA.LogEvent("Select Mode", "Pressed Button", "From Game Over", 1);
        if (PlayerPrefs.GetInt("Ads") == 0) // 0 = false , 1= true
        {
            AdsManagerKG.ShowVideoInterstitial();
            AdsManagerKG.ShowBanner();
        }
        buttonClick.Play();
        // Scene build indexes used here: 2 is mode selection, 1 is the main menu, and OnClickStore
        // loads 7.
        SceneManager.LoadScene(2);
    }

    public void OnClickMainMenu()
    {
        gA.LogEvent("Main Menu", "Pressed Button", "From Game Over", 2);
        if (PlayerPrefs.GetInt("Ads") == 0) // 0 = false , 1= true
        {
            AdsManagerKG.ShowVideoInterstitial();
            AdsManagerKG.ShowBanner();
        }
        buttonClick.Play();
        SceneManager.LoadScene(1);
    }

    public void OnFaceBook()
    {
        buttonClick.Play();
        Application.OpenURL("https://www.facebook.com/JalreBex/");
    }

    public void OnTweeter()
    {
        buttonClick.Play();
        Application.OpenURL("https://twitter.com/JalreBex");
    }

    /// <summary>
    /// The Car methods store SelectedCar indexes 0 to 4, which Garage uses as child indexes of its
    /// Cars object.
    /// </summary>
    public void Car1()
    {
        PlayerPrefs.SetInt("SelectedCar", 0);
    }

    public void Car2()
    {
        PlayerPrefs.SetInt("SelectedCar", 1);
    }

    public void Car3()
    {
        PlayerPrefs.SetInt("SelectedCar", 2);
    }

    public void Car4()
    {
        PlayerPrefs.SetInt("SelectedCar", 3);
    }

    public void Car5()
    {
        PlayerPrefs.SetInt("SelectedCar", 4);
    }

    /// <summary>
    /// If no rewarded video is ready, the reward panel is reused with a failure message. The reward
    /// itself is paid later through Update and RewardedVideoStatus.
    /// </summary>
    public void onClickRewardedVideo()
    {
        AdsManagerKG.CheckRewardedVideoInterstitialAvailablity();
        gA.LogEvent("Rewarded Video", "Button Pressed", "From Game Over", 1);
        // timeScale is forced back to 1, so the game is not left paused if a video starts.
        Time.timeScale = 1;
        if (AdsManagerKG.rewardedVideoAvailability)
        {
            AdsManagerKG.ShowRewardedVideoInterstitial();
            gA.LogEvent("Rewarded Video", "Available", "From Game Over", 2);
        }
        else
        {
            // The reward panel's first child holds the title Text at index 0 and the message Text
            // at index 1.
            reward.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Sorry!";
            reward.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = "No Offers Currently Available";
            reward.SetActive(true);
            gA.LogEvent("Rewarded Video", "UnAvailable", "From Game Over", 3);
        }
    }
    /// <summary>
    /// Hides the reward button too, so after closing the panel it can't be pressed again on this
    /// screen.
    /// </summary>
    public void CloseReward()
    {
        reward.SetActive(false);
        rewardedVideoButton.SetActive(false);
    }

    private void RewardedVideoStatus(bool completed)
    {
        if (completed)
        {
            gA.LogEvent("Rewarded Video", "Complete", "From Game Over", 4);
            // Adds a flat 2500 coins to persistent cash. Update shows the new amount on the next
            // frame.
            PlayerPrefs.SetInt("CurrentCash", PlayerPrefs.GetInt("CurrentCash") + 2500);
            reward.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Congrats!";
            reward.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = "You Have Successfully Earned: 2500 Coins.";
            reward.SetActive(true);
        }
        else
        {
            gA.LogEvent("Rewarded Video", "Incomplete", "From Game Over", 5);
        }
        // A new rewarded video is fetched after every result, completed or not.
        AdsManagerKG.FetchRewardedVideoInterstitial();
    }

    public void OnClickStore()
    {
        buttonClick.Play();
        // Marks the store as opened from this screen. The store scene reads this flag.
        GameConstantLocal.storeScene = 1;
        SceneManager.LoadScene(7);
    }

    public void OnClickAd()
    {
        gA.LogEvent("Flying Saucer Universe Games 2 Ad", "Clicked Ad", "at Game Over", 1);
        Application.OpenURL("market://details?id=com.koolgames.flying.saucer.universe.games.two.android");
        // Every local-ad button closes the panel and brings back the banner that Start hid.
        localAd.SetActive(false);
        AdsManagerKG.ShowBanner();
    }
    public void OnClickInstall()
    {
        gA.LogEvent("Flying Saucer Universe Games 2 Ad", "Clicked Install", "at Game Over", 2);
        Application.OpenURL("market://details?id=com.koolgames.flying.saucer.universe.games.two.android");
        localAd.SetActive(false);
        AdsManagerKG.ShowBanner();
    }

    public void OnCloseAd()
    {
        gA.LogEvent("Flying Saucer Universe Games 2 Ad", "Clicked Later", "at Game Over", 3);
        localAd.SetActive(false);
        AdsManagerKG.ShowBanner();
    }

    /// <summary>
    /// Checks whether Android's PackageManager returns a launch intent for the package. A null
    /// intent, or any exception from the Java call, counts as not installed.
    /// </summary>
    public bool IsAppInstalled(string bundleID)
    {
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");

        Debug.Log(" ********LaunchOtherApp ");

        AndroidJavaObject launchIntent = null;
        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
        }
        catch (Exception ex)
        {
            Debug.Log("exception" + ex.Message);
        }
        if (launchIntent == null)
            return false;
        return true;

    }

}

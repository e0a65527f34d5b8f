/*
 * Splash scene logic: Start plays a full-screen intro movie, then a zero-second coroutine decides
 * what comes next. If the promoted app has no launch intent and the Ads pref is 0, a
 * cross-promotion panel appears; otherwise the main menu (scene 1) loads. Every path to the menu
 * calls PlaySound, which keeps the menu music alive across scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PrivevioGame : MonoBehaviour {

    public GameObject adManager;
    public GameObject localAd;
    public AudioSource menuSound;
    public GoogleAnalyticsV4 gA;
    void Start ()
    {
        Time.timeScale = 1;
        Handheld.PlayFullScreenMovie("koolgames.mp4", Color.black, FullScreenMovieControlMode.Hidden);
        StartCoroutine(waiter(0f));
	}
    IEnumerator waiter(float wait)
    {
        yield return new WaitForSeconds(wait);

        // With the Ads pref at 1, the promotion is skipped whatever the install check returns.
        if (!IsAppInstalled("com.koolgames.us.army.zombie.slayer.android") && PlayerPrefs.GetInt("Ads") ==0)
        {
            AdsManagerKG.HideBanner();
            gA.LogEvent("Zombie Slayer Ad", "Displayed", "at Privevio Games", 1);
            localAd.SetActive(true);
        }
        else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(1);
            PlaySound();
        }

        
    }

    public void OnClickAd()
    {
        gA.LogEvent("Zombie Slayer Ad", "Clicked Ad", "at Privevio Games", 1);
        Application.OpenURL("market://details?id=com.koolgames.us.army.zombie.slayer.android");
        // The store page opens and the menu loads right away, so the splash never waits for the
        // player to return.
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        PlaySound();
    }
    public void OnClickInstall()
    {
        gA.LogEvent("Zombie Slayer Ad", "Clicked Install", "at Privevio Games", 2);
        Application.OpenURL("market://details?id=com.koolgames.us.army.zombie.slayer.android");
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        PlaySound();
    }

    public void PlaySound()
    {
        menuSound.Play();
        // DontDestroyOnLoad keeps the sound's GameObject alive through later scene loads, so the
        // music keeps playing across menus.
        DontDestroyOnLoad(menuSound);
    }

    public void OnCloseAd()
    {
        gA.LogEvent("Zombie Slayer Ad", "Clicked Later", "at Privevio Games", 3);
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        PlaySound();
    }


    /// <summary>
    /// Same check as in GameOVer: null from getLaunchIntentForPackage, or a logged exception, means
    /// not installed.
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
        catch (System.Exception ex)
        {
            Debug.Log("exception" + ex.Message);
        }
        if (launchIntent == null)
            return false;
        return true;

    }
    
}

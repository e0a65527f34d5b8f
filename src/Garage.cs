/*
 * Shows the car saved in SelectedCar and lets the player turn a steering wheel with four
 * CnControls input axes. Select moves forward one scene in build order (after a static
 * interstitial when the Ads pref is 0), and Back moves back one scene. The displayed car is turned
 * off before either scene change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Garage : MonoBehaviour {

    public Transform spinWheel;
    public AudioSource buttonClick;
    public GameObject loadingScreen;
    public GameObject Cars;
    public Material[] body_color = new Material[5];
    public GoogleAnalyticsV4 gA;
    private void Awake()
    {
        if (PlayerPrefs.GetInt("Ads") == 0) // 0 = false , 1= true
        {
            AdsManagerKG.FetchStaticInterstitial();
            AdsManagerKG.FetchVideoInterstitial();
        }
    }

    void Start () {
        if (PlayerPrefs.GetInt("Ads") == 0) // 0 = false , 1= true
        {
            AdsManagerKG.ShowBanner();
        }
        // SelectedCar doubles as a child index of Cars, so values 0 to 4 need matching children.
        Cars.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.SetActive(true);
        
    }

    void Update () {
        
        // Each frame, every axis turns the wheel by 0.8 degrees per unit, with the signs as
        // written, and the four effects add up.
        spinWheel.Rotate(0, 0, -0.8f * CnControls.CnInputManager.GetAxis("Horizontal"));
        spinWheel.Rotate(0, 0, 0.8f * CnControls.CnInputManager.GetAxis("Vertical"));
        spinWheel.Rotate(0, 0, 0.8f * CnControls.CnInputManager.GetAxis("H"));
        spinWheel.Rotate(0, 0, -0.8f * CnControls.CnInputManager.GetAxis("V"));
    }

    public void LoadNextScene()
    {
        if (PlayerPrefs.GetInt("Ads") == 0) // 0 = false , 1= true
        {
            AdsManagerKG.ShowStaticInterstitial();
        }
        Cars.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.SetActive(false);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    public void LoadPreviousScene()
    {
        Cars.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.SetActive(false);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

    public void Select()
    {
        buttonClick.Play();
        loadingScreen.SetActive(true);
        // The loading screen is shown before the load, so it stays visible while the next scene
        // loads.
        LoadNextScene();
    }

    public void Back()
    {
        buttonClick.Play();
        LoadPreviousScene();
    }

}

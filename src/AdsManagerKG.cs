using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using ChartboostSDK;

/// <summary>
/// Ad objects and flags are static, so the show and destroy methods work from any script once Start
/// has run.
/// </summary>
public class AdsManagerKG : MonoBehaviour {

	//make public static boolean to track if video is available
	public static bool rewardedVideoAvailability = false;
	/// <summary>
	/// rewardedVideoCallBackReturned becomes true when a network reports a rewarded result; the
	/// pollers in MainMenu and GameOVer reset it to false when they handle that result.
	/// </summary>
	public static bool rewardedVideoCompleted = false;
	public static bool rewardedVideoCallBackReturned = false;

	//Id's adIds    
	static string id_Banner_Admob = "YOUR_ADMOB_BANNER_UNIT_ID";
	static string id_StaticInterstitial_Admob = "YOUR_ADMOB_STATIC_INTERSTITIAL_UNIT_ID";
	static string id_VideoInterstitial_Admob =  "YOUR_ADMOB_VIDEO_INTERSTITIAL_UNIT_ID";
	static string id_RewardedVideo_Admob = "unused";

	static string id_Game_UnityAd = "YOUR_UNITY_ADS_GAME_ID";
	static bool testMode_UnityAd = false;
	static string id_NormalVideoZone_UnityAd =  "video";
	static string id_RewardedVideoZone_UnityAd = "rewardedVideo";

	static string id_AppInfo_AdColony = "1.0";
	static string id_App_AdColony = "YOUR_ADCOLONY_APP_ID";
	static string id_NormalVideoZone_AdColony = "YOUR_ADCOLONY_VIDEO_ZONE_ID";  
	static string id_RewardedVideoZone_AdColony = "YOUR_ADCOLONY_REWARDED_ZONE_ID";  

	// Ad objects
	static BannerView bannerViewAdmob;
	static InterstitialAd staticInterstitialAdmob;
	static InterstitialAd videoInterstitialAdmob;
	static RewardBasedVideoAd rewardedVideoAdmob;


	// Use this for initialization
	void Start () {
		// Unity Ads and AdColony are set up before the first fetch below.
		InitializeSDKs();

		//Fetch banner
		if(PlayerPrefs.GetInt("Ads")==0)
			FetchBanner();

		//Fetch Static Interstitial
		FetchStaticInterstitial();

		RewardBasedVideoAd.Instance.OnAdRewarded+=AdmobRewardedVideoFinished;

	}
	
	// Update is called once per frame
	void Update () {
	

	}

	void InitializeSDKs()
	{
		//initialize AdSDKs
		//GoogleAdSDK doesn't need initialization
		
		//initiaze UnityAdSDK
		if(Advertisement.isSupported)
		{
			// Initialize only once, even if this component starts again in another scene.
			if(!Advertisement.isInitialized)
				Advertisement.Initialize(id_Game_UnityAd,testMode_UnityAd);
		}
		
		
		//initialize AdColony
		AdColony.OnVideoFinished = AdColonyVideoFinished;
		// AdColony reports through these delegates; the normal-video one restores the time scale
		// paused by the show methods.
		AdColony.OnV4VCResult = AdColonyRewardedVideoFinished;
		// Both AdColony zones used by the show methods are registered here.
		AdColony.Configure(id_AppInfo_AdColony, id_App_AdColony, new string[]{id_NormalVideoZone_AdColony,id_RewardedVideoZone_AdColony });
		
	
	}

	//below are all Fetch ad functions
	public static void FetchBanner()
	{
		
		// Each call destroys the previous banner, then creates and loads a new top smart banner.
		if(bannerViewAdmob != null)
			DestroyBanner();
		bannerViewAdmob = new BannerView(id_Banner_Admob, AdSize.SmartBanner, AdPosition.Top);
		AdRequest request_banner = new AdRequest.Builder().Build();
		bannerViewAdmob.LoadAd(request_banner);
	}
	
	public static void FetchStaticInterstitial()
	{
		staticInterstitialAdmob = new InterstitialAd(id_StaticInterstitial_Admob);
		AdRequest request_static = new AdRequest.Builder().Build();
		staticInterstitialAdmob.LoadAd(request_static);
		// Both interstitial fetches cache Chartboost at HomeScreen, the location the show methods
		// check.
		Chartboost.cacheInterstitial(CBLocation.HomeScreen);
	}
	
	public static void FetchVideoInterstitial()
	{
		videoInterstitialAdmob = new InterstitialAd(id_VideoInterstitial_Admob);
		AdRequest request_video_inter = new AdRequest.Builder().Build();
		videoInterstitialAdmob.LoadAd(request_video_inter);
		Chartboost.cacheInterstitial(CBLocation.HomeScreen);
	}
	
	public static void FetchRewardedVideoInterstitial()
	{
		Chartboost.cacheRewardedVideo(CBLocation.HomeScreen);
		// RewardBasedVideoAd is a shared instance, so repeated fetches reuse the same object.
		rewardedVideoAdmob = RewardBasedVideoAd.Instance;
		AdRequest request_rewarded_video = new AdRequest.Builder().Build();
		rewardedVideoAdmob.LoadAd(request_rewarded_video, id_RewardedVideo_Admob);
	}

	//below are all Show ad functions
	public static void ShowBanner()
	{
		bannerViewAdmob.Show();
	}
	
	public static void ShowStaticInterstitial()
	{
		// Order is AdMob, Unity Ads, Chartboost, AdColony, then the local ad flag; only the first
		// ready network shows.
		if(staticInterstitialAdmob.IsLoaded()) 
		{
		  staticInterstitialAdmob.Show(); 
		}
		else if(Advertisement.IsReady(id_NormalVideoZone_UnityAd))
		{
			Advertisement.Show(id_NormalVideoZone_UnityAd);
		}
		else if(Chartboost.hasInterstitial(CBLocation.HomeScreen))
		{
			Chartboost.showInterstitial(CBLocation.HomeScreen);
		}
		else if(AdColony.IsVideoAvailable(id_NormalVideoZone_AdColony))
		{
			// The time scale set to 0 pauses play until AdColonyVideoFinished sets it back to 1.
			AdColony.ShowVideoAd(id_NormalVideoZone_AdColony);
			//pause while AdColony.ShowVideoAd() is playing
			Time.timeScale = 0;
			
		}
		else
		{
			//use local Ads
			GameConstantLocal.showLocalAd = true;
		}
		
	}
	
	public static void ShowVideoInterstitial()
	{
		// Unity Ads goes first here, then AdMob, AdColony and Chartboost.
		if(Advertisement.IsReady(id_NormalVideoZone_UnityAd))
		{
			Advertisement.Show(id_NormalVideoZone_UnityAd);
		}
		else if(videoInterstitialAdmob.IsLoaded())	
		{
			videoInterstitialAdmob.Show(); 
		}
		
		else if(AdColony.IsVideoAvailable(id_NormalVideoZone_AdColony))
		{
			AdColony.ShowVideoAd(id_NormalVideoZone_AdColony);
			//pause while AdColony.ShowVideoAd() is playing
			Time.timeScale = 0;
			
		}
		else if(Chartboost.hasInterstitial(CBLocation.HomeScreen))
		{
			Chartboost.showInterstitial(CBLocation.HomeScreen);
		}
		else
		{
			//use local Ads
			GameConstantLocal.showLocalAd = true;
		}
	}

	//Check Rewarded Video Interstitial availability
	public static void CheckRewardedVideoInterstitialAvailablity()
	{
		// Same order as ShowRewardedVideoInterstitial; true means at least one network is ready.
		if(AdColony.IsV4VCAvailable(id_RewardedVideoZone_AdColony))
		{
			rewardedVideoAvailability = true;
		}
		else if(Advertisement.IsReady(id_RewardedVideoZone_UnityAd))
		{
			rewardedVideoAvailability = true;
		}
		else if(Chartboost.hasRewardedVideo(CBLocation.HomeScreen))
		{
			rewardedVideoAvailability = true;
		}
		else if(rewardedVideoAdmob.IsLoaded())
		{
			rewardedVideoAvailability = true;
		}
		else
		{
			rewardedVideoAvailability = false;
		}
		
	}
	
	/// <summary>
	/// When no network is ready, nothing shows and no reward callback runs.
	/// </summary>
	public static void ShowRewardedVideoInterstitial()
	{
		if(AdColony.IsV4VCAvailable(id_RewardedVideoZone_AdColony))
		{
			// The result arrives through AdColonyRewardedVideoFinished, set in InitializeSDKs.
			AdColony.ShowV4VC(false,id_RewardedVideoZone_AdColony);
			
		}
		else if(Advertisement.IsReady(id_RewardedVideoZone_UnityAd))
		{
			ShowOptions options = new ShowOptions();
			// Skipped or failed results count as not completed.
			options.resultCallback = UnityRewardedVideoFinished;
			Advertisement.Show(id_RewardedVideoZone_UnityAd, options);
		}
		else if(Chartboost.hasRewardedVideo(CBLocation.HomeScreen))
		{
			Chartboost.didCompleteRewardedVideo -= ChartboostRewardedVideoFinished;
			Chartboost.didCompleteRewardedVideo += ChartboostRewardedVideoFinished;
			Chartboost.showRewardedVideo(CBLocation.HomeScreen);
		}
		else if(rewardedVideoAdmob.IsLoaded())    
		{
			rewardedVideoAdmob.Show();
		}
	}

	//hide banner
	public static void HideBanner()
	{
		bannerViewAdmob.Hide();
	}
	
	//delete Ads
	//banner
	//Use it for tiles
	public static void DestroyBanner()
	{
		bannerViewAdmob.Destroy();
	}
	
	//static interstital
	//Use it after click restart at first time
	public static void DestroyStaticInterstitial()
	{
		staticInterstitialAdmob.Destroy();
	}
	
	//video interstitial
	//Use it for clicking Next,Previous and ShuffleFill
	public static void DestroyVideoInterstitial()
	{
		videoInterstitialAdmob.Destroy();
	}
	
	
	//For AdColony there is no way to Destroy any ad
	
	
	//Callbacks to check if ad has finished
	//AdColony Normal VideoFinished
	void AdColonyVideoFinished (bool status)
	{
		// Resumes play after any AdColony normal video, whatever status reports.
		Time.timeScale = 1;
	}
	
	//AdColony Reward VideoFinished
	void AdColonyRewardedVideoFinished (bool success,string name,int amount)
	{
		if(success)
		{
			//Won't try initializing another rewarded video interstitial
			rewardedVideoCompleted = true;
		}
		else
		{
			rewardedVideoCompleted = false;
		}
		
		// Set after rewardedVideoCompleted, so a caller seeing this flag finds the result already
		// stored.
		rewardedVideoCallBackReturned = true;
	}
	
	static void UnityRewardedVideoFinished (ShowResult result)
	{
		if(result == ShowResult.Finished)
		{
			rewardedVideoCompleted = true;
		}
		else
		{
			rewardedVideoCompleted = false;
		}
		
		rewardedVideoCallBackReturned = true;
		
	}

	//chartboost rewarded vide callback
	static void ChartboostRewardedVideoFinished(CBLocation location,int reward)
	{
		//Won't try initializing another rewarded video interstitial
		rewardedVideoCompleted = true;
		// Chartboost and AdMob call these handlers only on a reward, so completion is always true.
		rewardedVideoCallBackReturned = true;
		
	}
	
	static void AdmobRewardedVideoFinished(object sender,Reward args)
	{
		//Won't try initializing another rewarded video interstitial
		
		rewardedVideoCompleted = true;
		rewardedVideoCallBackReturned = true;
	}

	
}

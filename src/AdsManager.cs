using UnityEngine;
using ChartboostSDK;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class AdsManager : MonoBehaviour
{
	public static AdsManager instance = null;

	private BannerView bannerView;
	private InterstitialAd interstitial;
	public RewardBasedVideoAd rewardBasedVideo;

	[Header("Admob")]
	[Space(2)]
	public string androidAppId;
	public string iOSAppId;
	public string androidBanner;
	public string androidInterstitial;
	public string androidRewardVideo;
	public string iOSBanner;
	public string iOSInterstitial;
	public string iOSRewardVideo;
	private int admobRewardPurpose;

	[Header("Unity")]
	[Space(2)]
	public string androidID;
	public string iOSID;
	bool testMode;

	[Header("Chartboost")]
	[Space(2)]
	private int chartboostRewardPurpose;

	static string outputMessage = string.Empty;

	public static string OutputMessage
	{
		// The message can only be set from outside, never read.
		set
		{
			outputMessage = value;
		}
	}

	public void Awake()
	{
		// The first manager is kept across scene loads, and any later copy destroys its own
		// GameObject.
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != null)
		{
			Destroy(gameObject);
		}
		Advertisement.Initialize(androidID);
		DontDestroyOnLoad(gameObject);
	}

	private void OnEnable()
	{
		// Subscribing and unsubscribing in pairs keeps Chartboost from calling a disabled manager.
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;

	}

	private void OnDisable()
	{
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
	}


	// Use this for initialization
	public void Start()
	{
		// All AdMob objects are created only in this block. The show, hide and request methods use
		// them, so they rely on it having run.
		if (PlayerPrefs.GetString("DisableAds") != "true")
		{
			MobileAds.Initialize(androidAppId);

			// RewardBasedVideoAd is a single shared instance, so its handlers are attached once
			// here and RequestRewardBasedVideo only reloads it.
			rewardBasedVideo = RewardBasedVideoAd.Instance;
			this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
			this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
			this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
			this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
			this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
			this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
			this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;
			RequestBanner();
			RequestInterstitial();
			RequestRewardBasedVideo();

			// This runs after the first requests, so no flag carries over into a new session.
			RewardToFalse();
		}

	}

	//This function sets all the reward bool to false as Adaptive Coin gives unlimited coin soon as the Activity is maximized
	void RewardToFalse()
	{
		mainMenuReward = false;
		levelSelectionReward = false;
		playerSelectionReward = false;
		gameplayNativeReward = false;
		doubleReward = false;
		skipLevelReward = false;
	}

	float deltaTime = 0.0f;
	int count;


	// Update is called once per frame
	public void Update()
	{
		// This is a running average that moves a tenth of the way toward the latest frame time
		// each frame. For example, 0.016 followed by a 0.026 frame gives 0.016 + 0.1 × 0.010 =
		// 0.017.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}

	// Returns an ad request with custom ad targeting.
	private AdRequest CreateAdRequest()
	{
		return new AdRequest.Builder()
				.AddTestDevice(AdRequest.TestDeviceSimulator)
				.AddTestDevice("2D9BA3CF60BF8D8F")
				.AddKeyword("game")
				.SetGender(Gender.Male)
				.SetBirthday(new System.DateTime(1985, 1, 1))
				.TagForChildDirectedTreatment(false)
				.AddExtra("color_bg", "9B30FF")
				.Build();
	}

	public void RequestBanner()
	{
		// The old banner is destroyed before it is replaced, so only one banner exists at a time.
		if (bannerView != null)
		{
			bannerView.Destroy();
		}

		this.bannerView = new BannerView(androidBanner, AdSize.Banner, AdPosition.Bottom);
		// Handlers are attached before LoadAd so the load result is not missed.
		this.bannerView.OnAdLoaded += this.HandleAdLoaded;
		this.bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
		this.bannerView.OnAdOpening += this.HandleAdOpened;
		this.bannerView.OnAdClosed += this.HandleAdClosed;
		this.bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;
		// Load a banner ad.
		this.bannerView.LoadAd(this.CreateAdRequest());
	}

	private void RequestInterstitial()
	{
		// Clean up interstitial ad before creating a new one.
		if (interstitial != null)
		{
			interstitial.Destroy();
		}
		// Create an interstitial.
		this.interstitial = new InterstitialAd(androidInterstitial);
		// Register for ad Events.
		this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
		this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
		this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
		this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
		this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
		// Load an interstitial ad.
		this.interstitial.LoadAd(this.CreateAdRequest());
	}

	private void RequestNativeExpressAdView()
	{
		string adUnitId = "ca-app-pub-3940256099942544/1072772517";
	}

	private void RequestRewardBasedVideo()
	{
		this.rewardBasedVideo.LoadAd(this.CreateAdRequest(), androidRewardVideo);
	}

	//Calls when we have to show Admob Interstitial

	public void ShowAdmobInterstitial()
	{
		if (this.interstitial.IsLoaded())
		{
			this.interstitial.Show();
		}
		else
		{
			print("Interstitial is not ready yet");
		}

		// A fresh interstitial is requested whether or not one was shown.
		RequestInterstitial();
	}

	//Calls when we have to show Admob Banner

	public void ShowAdmobBanner()
	{
		this.bannerView.Show();
	}

	//Calls when we have to hide Admob Ad

	public void HideAdmobBanner()
	{
		this.bannerView.Hide();
	}

	#region purposeWise

	/// <summary>
	/// Shows the admob reward based video.
	/// purpose 1 ==> mission reward 
	/// Purpose 2 ==> Skip level reward
	/// </summary>
	/// <param name="purpose">Purpose.</param>
	public void ShowAdmobRewardBasedVideo(int purpose)
	{
		if (this.rewardBasedVideo.IsLoaded())
		{
			// The purpose is stored only when AdMob itself shows, and before Show, so
			// HandleRewardBasedVideoRewarded reads the right value.
			admobRewardPurpose = purpose;
			this.rewardBasedVideo.Show();
		}
		else
		{
			// The Unity fallback maps purpose 1 to the mission reward and every other value to
			// skip level.
			if (purpose == 1)
			{
				ShowUnityRewardedVideoForDoubleReward();
			}
			else
			{
				ShowUnityRewardedVideoForSkipLevel();
			}
			
			print("Reward based video ad is not ready yet");
		}

		// A new video is requested after every attempt, shown or not, so the next call has one
		// loading.
		RequestRewardBasedVideo();
	}

	public void ShowAdmobRewardBasedVideo()
	{
		// This overload leaves admobRewardPurpose unchanged, so the rewarded handler acts on the
		// last purpose stored.
		if (this.rewardBasedVideo.IsLoaded())
		{
			this.rewardBasedVideo.Show();
		}
		else
		{
			// Falls back to the main-menu Unity video, whose callback sets mainMenuReward.
			ShowUnityRewardedVideo();
			print("Reward based video ad is not ready yet");
		}

		RequestRewardBasedVideo();
	}


	public void ShowChartboostInterstitial()
	{
		Chartboost.showInterstitial(CBLocation.Default);
	}

	/// <summary>
	/// Shows the chartboost rewarded video.
	/// </summary>
	/// <param name="purpose">Purpose == 1 ==> Gameplay Coins
	/// Purpose == 2 ==> Skip Level
	/// Purpose == 3 ==> Double the Reward
	/// </param>
	public void ShowChartboostRewardedVideo(int purpose)
	{
		// The purpose is stored before the video is shown because didCompleteRewardedVideo reads
		// it later. The Chartboost numbers differ from AdMob's: here 1 is gameplay coins, while
		// for AdMob 1 is the mission reward.
		chartboostRewardPurpose = purpose;
		Chartboost.showRewardedVideo(CBLocation.Default);

	}

	#endregion



	#region Unity Ads

	//Show the unity Ads
	public void ShowUnityAd()
	{
		Advertisement.Show();
	}

	//Show the unity Video
	//Falls back to the Admob rewarded video when it is not ready

	public void ShowUnityVideo()
	{

		string zoneId = "video";
		if (zoneId.Equals(string.Empty))
		{
			zoneId = null;
		}

		ShowOptions options = new ShowOptions();

		if (Advertisement.IsReady(zoneId))
		{
			Advertisement.Show(zoneId, options);
		}
		else
		{
			// No resultCallback is set above, so this video grants no reward. When it is not
			// ready, the AdMob rewarded video is tried instead, which in turn falls back to the
			// main-menu Unity video.
			ShowAdmobRewardBasedVideo();
		}
	}


	//Show the Unity rewarded video ad for skipping the level
	//Show the unity rewarded video ad which is dependent on the play back

	public void ShowUnityRewardedVideoForSkipLevel()
	{
		string zoneId = "rewardedVideo";
		if (zoneId.Equals(string.Empty))
		{
			zoneId = null;
		}

		ShowOptions options = new ShowOptions();
		options.resultCallback = AdCallbackhandlerForSkipLevel;

		// When the placement is not ready, nothing is shown and no callback fires, so the caller
		// gets no failure notice.
		if (Advertisement.IsReady(zoneId))
		{
			Advertisement.Show(zoneId, options);
		}
	}

	//Show the Unity rewarded video ad in the mission state
	//Show the unity rewarded video ad which is dependent on the play back
	//Purpose-1
	public void ShowUnityRewardedVideoForDoubleReward()
	{
		string zoneId = "rewardedVideo";
		if (zoneId.Equals(string.Empty))
		{
			zoneId = null;
		}

		ShowOptions options = new ShowOptions();
		options.resultCallback = AdCallbackhandlerForMissions;

		if (Advertisement.IsReady(zoneId))
		{
			Advertisement.Show(zoneId, options);
		}
	}


	//Show the Unity rewarded video ad in the playsceen(previously)
	//Show the unity rewarded video ad which is dependent on the play back

	public void ShowUnityRewardedVideoForGameplayCoins()
	{
		string zoneId = "rewardedVideo";
		if (zoneId.Equals(string.Empty))
		{
			zoneId = null;
		}

		ShowOptions options = new ShowOptions();
		options.resultCallback = AdCallbackhandlerForGameplayCoins;

		if (Advertisement.IsReady(zoneId))
		{
			Advertisement.Show(zoneId, options);
		}
	}

	//Show the Unity rewarded video ad in the Character Selection(Previously)
	//Show the unity rewarded video ad which is dependent on the play back

	public void ShowUnityRewardedVideoForCharacterSelectCoins()
	{
		string zoneId = "rewardedVideo";
		if (zoneId.Equals(string.Empty))
		{
			zoneId = null;
		}

		ShowOptions options = new ShowOptions();
		options.resultCallback = AdCallbackhandlerForCharacterSelectCoins;

		if (Advertisement.IsReady(zoneId))
		{
			Advertisement.Show(zoneId, options);
		}
	}

	//Show the Unity rewarded video ad in the main menu
	//Show the unity rewarded video ad which is dependent on the play back

	public void ShowUnityRewardedVideo()
	{
		string zoneId = "rewardedVideo";
		if (zoneId.Equals(string.Empty))
		{
			zoneId = null;
		}

		ShowOptions options = new ShowOptions();
		options.resultCallback = AdCallbackhandlerForMainMenu;

		if (Advertisement.IsReady(zoneId))
		{
			Advertisement.Show(zoneId, options);
		}
	}

	//Show the Unity rewarded video ad in the level selection
	//Show the unity rewarded video ad which is dependent on the play back

	public void ShowUnityRewardedVideoForLevelSelection()
	{
		string zoneId = "rewardedVideo";
		if (zoneId.Equals(string.Empty))
		{
			zoneId = null;
		}

		ShowOptions options = new ShowOptions();
		options.resultCallback = AdCallbackhandlerForLevelSelection;

		if (Advertisement.IsReady(zoneId))
		{
			Advertisement.Show(zoneId, options);
		}
	}
	//Call back handler for skipping the level
	void AdCallbackhandlerForSkipLevel(ShowResult result)
	{
		switch (result)
		{
			// Finished only sets the flag. Skipped and Failed are both reported through
			// RewardedVideoFailed.
			case ShowResult.Finished:
                skipLevelReward = true;
				break;

			case ShowResult.Skipped:
				GameStateManager.instance.RewardedVideoFailed();

				break;
			case ShowResult.Failed:
				GameStateManager.instance.RewardedVideoFailed();

				break;
		}
	}

	//Call back handler for the missions
	void AdCallbackhandlerForMissions(ShowResult result)
	{

		switch (result)
		{
			// This mirrors AdMob purpose 1, so both networks give the same mission result.
			case ShowResult.Finished:
                gameplayNativeReward = true;
				TimeChallenge.instance.AfterShowingAd_Challenge();

				break;

			case ShowResult.Skipped:
				GameStateManager.instance.RewardedVideoFailed();

				break;
			case ShowResult.Failed:
				GameStateManager.instance.RewardedVideoFailed();

				break;
		}
	}

	//Call Back Handler for the following purposes
	//Main Menu
	//Charcater Selection
	//Gameplay Coins
	//Character Selection Coins
	//Level Sectetion

	void AdCallbackhandlerForGameplayCoins(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				GameStateManager.instance.GetRewardedForGameplayCoins();
				Debug.Log("Gameplay Coins Handler");

				break;

			case ShowResult.Skipped:
				GameStateManager.instance.RewardedVideoFailed();

				break;
			case ShowResult.Failed:
				GameStateManager.instance.RewardedVideoFailed();

				break;
		}
	}

	/// <summary>
	/// On Finished this handler and the two below set the flag that AdMob sets for the same screen.
	/// </summary>
	void AdCallbackhandlerForCharacterSelectCoins(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				playerSelectionReward = true;
				Debug.Log("Character Select Handler");
				break;
			case ShowResult.Skipped:

				break;
			case ShowResult.Failed:

				break;
		}
	}

	void AdCallbackhandlerForMainMenu(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				mainMenuReward = true;
				Debug.Log("Main Menu Handler");
				break;
			case ShowResult.Skipped:

				break;
			case ShowResult.Failed:

				break;
		}
	}

	void AdCallbackhandlerForLevelSelection(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				levelSelectionReward = true;
				Debug.Log("Level Selection Handler");
				break;
			case ShowResult.Skipped:

				break;
			case ShowResult.Failed:

				break;
		}
	}

	#endregion

	#region ChartboostRewarded

	/// <summary>
	/// Values other than 1, 2 or 3 grant nothing. The reward amount passed in by Chartboost is not
	/// used.
	/// </summary>
	void didCompleteRewardedVideo(CBLocation location, int reward)
	{
		#region Purpos 1
		if (chartboostRewardPurpose == 1)
		{
			GameStateManager.instance.GetRewardedForGameplayCoins();

		}
		#endregion
		#region Purpose 2
		else if (chartboostRewardPurpose == 2)
		{
			GameStateManager.instance.SkipTheLevel();

		}
		#endregion
		#region Purpose 3
		else if (chartboostRewardPurpose == 3)
		{
			GameStateManager.instance.DoubleTheReward();


		}
		#endregion
	}
	#endregion

	#region Admob Banner callbacks

	public void HandleAdLoaded(object sender, System.EventArgs args)
	{
		print("HandleAdLoaded event received");
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	public void HandleAdOpened(object sender, System.EventArgs args)
	{
			print("HandleAdOpened event received");
	}

	public void HandleAdClosed(object sender, System.EventArgs args)
	{
			print("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}
	#endregion

	#region Interstitial callbacks

	public void HandleInterstitialLoaded(object sender, System.EventArgs args)
	{
		print("HandleInterstitialLoaded event received");
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
			print(
					"HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public void HandleInterstitialOpened(object sender, System.EventArgs args)
	{
			print("HandleInterstitialOpened event received");
	}

	public void HandleInterstitialClosed(object sender, System.EventArgs args)
	{
			print("HandleInterstitialClosed event received");
	}

	public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
	}

	#endregion

	#region NativeExpressAd callbacks

	public void HandleNativeExpressAdLoaded(object sender, System.EventArgs args)
	{
		print("HandleNativeExpressAdAdLoaded event received");
	}

	public void HandleNativeExpresseAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
			print(
					"HandleNativeExpressAdFailedToReceiveAd event received with message: " + args.Message);
	}

	public void HandleNativeExpressAdOpened(object sender, System.EventArgs args)
	{
			print("HandleNativeExpressAdAdOpened event received");
	}

	public void HandleNativeExpressAdClosed(object sender, System.EventArgs args)
	{
			print("HandleNativeExpressAdAdClosed event received");
	}

	public void HandleNativeExpressAdLeftApplication(object sender, System.EventArgs args)
	{
		print("HandleNativeExpressAdAdLeftApplication event received");
	}

	#endregion

	#region RewardBasedVideo callbacks

	//When ever the RewardedVideo is Loaded
	public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoLoaded event received");
	}

	//When ever the RewardedVideo is failed to load.
	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print(
						"HandleRewardBasedVideoFailedToLoad event received with message: "
						+ args.Message);
	}

	//When ever the RewardedVideo is Opened.
	public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
	{
			print("HandleRewardBasedVideoOpened event received");
	}

	//When ever the RewardedVideo is Started
	public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
	{
			print("HandleRewardBasedVideoStarted event received");
	}

	//when ever the RewardedVideo is closed
	//When ever the RewardedVideo is Skipped by the user
	public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
	{
		print("HandleRewardBasedVideoClosed event received");
		Debug.Log("Closed Or Something else");
	}

	//When ever the RewardedVideo is closed
	//User is rewarded
	[Header("Admob")]
	[Space(2)]
	public bool mainMenuReward;
	public bool levelSelectionReward;
	public bool playerSelectionReward;
    public bool gameplayNativeReward;
    public bool doubleReward;
    public bool skipLevelReward;
    /// <summary>
    /// The purpose stored by ShowAdmobRewardBasedVideo picks one flag: 1 mission reward (also calls
    /// TimeChallenge), 2 skip level, 3 double reward, 4 player selection, 5 main menu, 6 level
    /// selection. Any other value grants nothing, and the reward type and amount from AdMob are
    /// only logged.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		print(
				"HandleRewardBasedVideoRewarded event received for " + args.Amount.ToString() + " " + args.Type);

		//Here check if the video is for which purpose
		//If the rewarded video is Playscene(previously)
		if (admobRewardPurpose == 1)
		{
                gameplayNativeReward = true;
			TimeChallenge.instance.AfterShowingAd_Challenge();
		}
		//If the rewarded video is for skip the Level
		else if (admobRewardPurpose == 2)
		{
                skipLevelReward = true;
		}
		//If the rewarded video is Double the Reward
		else if (admobRewardPurpose == 3)
		{
                doubleReward = true;
		}

		//If the rewarded video is For Player Selection Page
		else if (admobRewardPurpose == 4)
		{
			playerSelectionReward = true;
		}

		//If the rewarded video is for main Menu Page
		else if (admobRewardPurpose == 5)
		{
			mainMenuReward = true;
		}

		//If the rewarded video is for Level Selection Page
		else if (admobRewardPurpose == 6)
		{
			levelSelectionReward = true;
		}


	}

	//When ever the RewardedVideo is Left off
	public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
	{
			print("HandleRewardBasedVideoLeftApplication event received");
	}
	#endregion
}

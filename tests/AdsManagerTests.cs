/*
 * Tests that drive the ads manager with the same messages the engine would send, then check what
 * it leaves behind: log lines captured from the console, the reward flags it exposes as public
 * bool fields, and the coins, level and challenge seconds on the game's components. xUnit builds a
 * new instance of the class for each test and calls Dispose after it, so the constructor runs
 * every time. State held in statics, such as the manager's shared instance, PlayerPrefs, and the
 * ad classes' events and next result, outlives a test and is reset by hand in the constructor and
 * Dispose. The ad classes load only when given a non-empty id, so a test forces a not-ready path
 * by clearing one id before StartScene.
 */
using System;
using System.IO;
using System.Linq;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine, the ads and PlayerPrefs are shared by every test, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the scene as the example does: the game's GameObject and the manager's, the
// inspector ids set, then Awake, OnEnable and Start sent; each call is then made as a button would.
public class AdsManagerTests : IDisposable
{
	/// <summary>
	/// The constructor redirects Console output here, so every Debug.Log and print line a test
	/// triggers can be searched with output.ToString().
	/// </summary>
	StringWriter output = new StringWriter();
	GameObject game = new GameObject();
	GameObject ads = new GameObject();
	GameStateManager state;
	TimeChallenge challenge;
	AdsManager manager;

	public AdsManagerTests()
	{
		Console.SetOut(output);
		// Without this, the static field would still hold the previous test's manager, and this
		// test's manager would meet it on Awake.
		AdsManager.instance = null;
		// PlayerPrefs lives in memory for the whole run, so a "true" left by
		// DisabledAdsLoadNoAdmobAd would reach every later test.
		PlayerPrefs.SetString("DisableAds", "");
		state = game.AddComponent<GameStateManager>();
		challenge = game.AddComponent<TimeChallenge>();
		manager = ads.AddComponent<AdsManager>();
		// Every id is non-empty, so each ad loads at start-up; tests that need a failure clear one
		// id before StartScene.
		manager.androidAppId = "A";
		manager.androidBanner = "B";
		manager.androidInterstitial = "I";
		manager.androidRewardVideo = "R";
		manager.androidID = "U";
	}

	// The manager leaves the shared ads, so the next test's rewards are its own.
	public void Dispose()
	{
		ads.SendMessage("OnDisable");
		// RewardBasedVideoAd.Instance is a single static object shared by all tests, so this
		// manager's rewarded handler is also taken off it directly.
		RewardBasedVideoAd.Instance.OnAdRewarded -= manager.HandleRewardBasedVideoRewarded;
		// Without this reset, a result that a test set but never consumed would make the next
		// Unity show end as Skipped or Failed.
		Advertisement.nextResult = null;
	}

	void StartScene()
	{
		// Messages go out phase by phase: both objects get Awake before either gets OnEnable, and
		// both get OnEnable before Start, with the game's object first each time.
		foreach (string message in new[] { "Awake", "OnEnable", "Start" })
		{
			game.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
			ads.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Names the true public bool fields of AdsManager; tests compare against this to prove that
	/// exactly one flag, or none, was raised.
	/// </summary>
	string[] FlagsSet()
	{
		return typeof(AdsManager).GetFields()
			.Where(field => field.FieldType == typeof(bool) && (bool)field.GetValue(manager))
			.Select(field => field.Name).ToArray();
	}

	[Fact]
	public void StartUpKeepsTheManagerLoadsTheAdsAndClearsTheFlags()
	{
		// The flag is set before start-up, so the empty FlagsSet() below shows that start-up
		// clears it.
		manager.skipLevelReward = true;
		StartScene();
		// With one Update at a frame time of 0.01 seconds, the assertion below expects the
		// manager's private deltaTime to be 0.001, a tenth of it, to six decimals.
		Time.deltaTime = 0.01f;
		ads.SendMessage("Update");

		Assert.Same(manager, AdsManager.instance);
		Assert.True(ads.keptOnLoad);
		// IsReady only checks that a non-empty game id was passed to Advertisement.Initialize.
		Assert.True(Advertisement.IsReady("rewardedVideo"));
		Assert.Contains("HandleAdLoaded event received", output.ToString());
		Assert.Contains("HandleInterstitialLoaded event received", output.ToString());
		Assert.Contains("HandleRewardBasedVideoLoaded event received", output.ToString());
		Assert.Empty(FlagsSet());
		float average = (float)typeof(AdsManager).GetField("deltaTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(manager);
		Assert.Equal(0.001f, average, 6);
	}

	[Fact]
	public void ASecondManagerDestroysItsOwnGameObject()
	{
		StartScene();
		// The copy gets only Awake; the test expects its own object marked destroyed while the
		// static instance stays unchanged.
		GameObject copy = new GameObject();
		copy.AddComponent<AdsManager>();
		copy.SendMessage("Awake");

		Assert.True(copy.destroyed);
		Assert.Same(manager, AdsManager.instance);
	}

	[Fact]
	public void DisabledAdsLoadNoAdmobAd()
	{
		PlayerPrefs.SetString("DisableAds", "true");
		StartScene();

		Assert.Null(manager.rewardBasedVideo);
		Assert.DoesNotContain("Loaded event received", output.ToString());
	}

	[Fact]
	public void BannerIsShownHiddenAndRequestedAgain()
	{
		StartScene();
		manager.ShowAdmobBanner();
		manager.HideAdmobBanner();
		manager.RequestBanner();

		// Removing "\r" lets the order check pass with either line ending: shown, hidden, then a
		// fresh load from RequestBanner.
		Assert.Contains("Banner B shown\nBanner B hidden\nHandleAdLoaded event received", output.ToString().Replace("\r", ""));
	}

	[Fact]
	public void InterstitialIsShownAndTheNextOneLoaded()
	{
		StartScene();
		manager.ShowAdmobInterstitial();

		// Open leaves the interstitial not loaded, so the load line expected after the close comes
		// from a new request.
		Assert.Contains("HandleInterstitialOpened event received\nHandleInterstitialClosed event received\nHandleInterstitialLoaded event received", output.ToString().Replace("\r", ""));
	}

	[Fact]
	public void InterstitialWithNoAdUnitIdIsNotReady()
	{
		// An empty id makes Load raise OnAdFailedToLoad, so Show finds the interstitial not
		// loaded.
		manager.androidInterstitial = "";
		StartScene();
		manager.ShowAdmobInterstitial();

		Assert.Contains("HandleInterstitialFailedToLoad event received with message: ", output.ToString());
		Assert.Contains("Interstitial is not ready yet", output.ToString());
	}

	[Fact]
	public void AdmobRewardedVideoSetsThePurposeFlag()
	{
		StartScene();
		// Purpose 2 is expected to raise skipLevelReward.
		manager.ShowAdmobRewardBasedVideo(2);

		Assert.Contains("HandleRewardBasedVideoRewarded event received", output.ToString());
		Assert.Equal(new[] { "skipLevelReward" }, FlagsSet());
	}

	[Theory]
	[InlineData(1, "gameplayNativeReward")]
	[InlineData(3, "doubleReward")]
	[InlineData(4, "playerSelectionReward")]
	[InlineData(5, "mainMenuReward")]
	[InlineData(6, "levelSelectionReward")]
	[InlineData(7, null)]
	public void EachAdmobPurposeSetsItsOwnFlag(int purpose, string flag)
	{
		// Only purpose 1 adds the challenge's adSeconds: 60 + 30 = 90. Purpose 7 raises no flag.
		StartScene();
		manager.ShowAdmobRewardBasedVideo(purpose);

		Assert.Equal(flag == null ? new string[0] : new[] { flag }, FlagsSet());
		Assert.Equal(purpose == 1 ? 90f : 60f, challenge.secondsLeft);
	}

	[Theory]
	[InlineData(1, "gameplayNativeReward")]
	[InlineData(2, "skipLevelReward")]
	public void AdmobRewardedVideoNotLoadedFallsBackToUnity(int purpose, string flag)
	{
		// The AdMob load fails, yet the flag is still expected, because the call falls back to
		// Unity Ads, whose show finishes unless nextResult says otherwise.
		manager.androidRewardVideo = "";
		StartScene();
		manager.ShowAdmobRewardBasedVideo(purpose);

		Assert.Contains("HandleRewardBasedVideoFailedToLoad event received with message: ", output.ToString());
		Assert.Contains("Reward based video ad is not ready yet", output.ToString());
		Assert.Equal(new[] { flag }, FlagsSet());
		Assert.Equal(purpose == 1 ? 90f : 60f, challenge.secondsLeft);
	}

	[Fact]
	public void AdmobRewardedVideoWithNoPurposeActsOnTheLastOne()
	{
		StartScene();
		manager.ShowAdmobRewardBasedVideo(3);
		// The no-argument call re-raises doubleReward, so the purpose from the earlier call is
		// kept and reused.
		manager.doubleReward = false;
		manager.ShowAdmobRewardBasedVideo();

		Assert.Equal(new[] { "doubleReward" }, FlagsSet());
	}

	[Fact]
	public void AdmobRewardedVideoWithNoPurposeNotLoadedFallsBackToTheMainMenuVideo()
	{
		manager.androidRewardVideo = "";
		StartScene();
		manager.ShowAdmobRewardBasedVideo();

		Assert.Equal(new[] { "mainMenuReward" }, FlagsSet());
	}

	[Fact]
	public void ChartboostInterstitialIsShown()
	{
		StartScene();
		manager.ShowChartboostInterstitial();

		Assert.Contains("Chartboost shows an interstitial at Default", output.ToString());
	}

	[Theory]
	[InlineData(1, 50, 1)]
	[InlineData(2, 0, 2)]
	[InlineData(3, 100, 1)]
	[InlineData(4, 0, 1)]
	public void ChartboostRewardedVideoRewardsThroughTheGame(int purpose, int coins, int level)
	{
		// Chartboost completes at once. From the starting coins 0 and level 1, purpose 1 adds 50
		// coins, 2 raises the level to 2, 3 adds levelReward, 100, and 4 changes nothing.
		StartScene();
		manager.ShowChartboostRewardedVideo(purpose);

		Assert.Equal(coins, state.coins);
		Assert.Equal(level, state.level);
	}

	[Fact]
	public void NoChartboostRewardAfterOnDisable()
	{
		StartScene();
		ads.SendMessage("OnDisable");
		// After OnDisable, the completion event must not reach the game, so coins stay at 0.
		manager.ShowChartboostRewardedVideo(1);

		Assert.Equal(0, state.coins);
	}

	[Fact]
	public void UnityAdIsShown()
	{
		StartScene();
		manager.ShowUnityAd();

		Assert.Contains("Unity Ads shows the default ad", output.ToString());
	}

	[Fact]
	public void UnityVideoShowsTheVideoPlacement()
	{
		StartScene();
		manager.ShowUnityVideo();

		Assert.Contains("Unity Ads shows video", output.ToString());
		Assert.Empty(FlagsSet());
	}

	[Fact]
	public void UnityVideoNotReadyFallsBackToAdmob()
	{
		// An empty game id makes IsReady false, and ShowUnityVideo is then expected to show the
		// AdMob rewarded video instead.
		manager.androidID = "";
		StartScene();
		manager.ShowUnityVideo();

		Assert.Contains("HandleRewardBasedVideoRewarded event received", output.ToString());
	}

	[Theory]
	[InlineData("ShowUnityRewardedVideoForSkipLevel", "skipLevelReward")]
	[InlineData("ShowUnityRewardedVideoForDoubleReward", "gameplayNativeReward")]
	[InlineData("ShowUnityRewardedVideo", "mainMenuReward")]
	[InlineData("ShowUnityRewardedVideoForCharacterSelectCoins", "playerSelectionReward")]
	[InlineData("ShowUnityRewardedVideoForLevelSelection", "levelSelectionReward")]
	public void WatchedUnityRewardedVideoSetsItsFlag(string video, string flag)
	{
		StartScene();
		ads.SendMessage(video);

		Assert.Equal(new[] { flag }, FlagsSet());
		// ShowUnityRewardedVideoForDoubleReward is expected to raise gameplayNativeReward and add
		// the challenge's 30 seconds.
		Assert.Equal(flag == "gameplayNativeReward" ? 90f : 60f, challenge.secondsLeft);
	}

	[Fact]
	public void WatchedUnityGameplayVideoGivesCoins()
	{
		StartScene();
		manager.ShowUnityRewardedVideoForGameplayCoins();

		Assert.Equal(50, state.coins);
		Assert.Contains("Gameplay Coins Handler", output.ToString());
	}

	[Theory]
	[InlineData("ShowUnityRewardedVideoForSkipLevel", ShowResult.Skipped)]
	[InlineData("ShowUnityRewardedVideoForSkipLevel", ShowResult.Failed)]
	[InlineData("ShowUnityRewardedVideoForDoubleReward", ShowResult.Skipped)]
	[InlineData("ShowUnityRewardedVideoForDoubleReward", ShowResult.Failed)]
	[InlineData("ShowUnityRewardedVideoForGameplayCoins", ShowResult.Skipped)]
	[InlineData("ShowUnityRewardedVideoForGameplayCoins", ShowResult.Failed)]
	[InlineData("ShowUnityRewardedVideo", ShowResult.Skipped)]
	[InlineData("ShowUnityRewardedVideoForLevelSelection", ShowResult.Failed)]
	public void UnfinishedUnityRewardedVideoGivesNothing(string video, ShowResult result)
	{
		StartScene();
		// Show uses nextResult for one show only and then clears it.
		Advertisement.nextResult = result;
		ads.SendMessage(video);

		Assert.Empty(FlagsSet());
		Assert.Equal(0, state.coins);
		Assert.Equal(60f, challenge.secondsLeft);
		// Every video except the two named here is expected to call RewardedVideoFailed, which
		// prints this line.
		Assert.Equal(video != "ShowUnityRewardedVideo" && video != "ShowUnityRewardedVideoForLevelSelection",
			output.ToString().Contains("The video was skipped or failed, nothing is given"));
	}

	[Fact]
	public void AdmobHandlersPrintTheirEvent()
	{
		// The handlers are called directly with a null sender and no start-up; only their logged
		// text is checked.
		manager.HandleNativeExpressAdLoaded(null, EventArgs.Empty);
		manager.HandleNativeExpresseAdFailedToLoad(null, new AdFailedToLoadEventArgs { Message = "no fill" });

		Assert.Contains("HandleNativeExpressAdAdLoaded event received", output.ToString());
		Assert.Contains("HandleNativeExpressAdFailedToReceiveAd event received with message: no fill", output.ToString());
	}
}

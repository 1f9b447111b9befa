using GoogleMobileAds.Api;
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour {

    private float deltaTime;

    public static string OutputMessage {
        set { outputMessage = value;
        }
    }

    private static string outputMessage = string.Empty;

    #region PRIVATE_VARIABLES
    [Header("Android")]
    [SerializeField]
    private string androidAppId;
    [SerializeField]
    private string androidBannerId;
    [SerializeField]
    private string androidInterstitialId;
    [SerializeField]
    private string androidRewardedId;

    [Header("Ios")]
    [SerializeField]
    private string iosAppId;
    [SerializeField]
    private string iosBannerId;
    [SerializeField]
    private string iosInterstitialId;
    [SerializeField]
    private string iosRewardedId;

    [SerializeField]
    private float showInterstitialTimeFS;
    [SerializeField]
    private int showInterstitialDeathFS;
    [SerializeField]
    private float showInterstitialTime;
    [SerializeField]
    private int showInterstitialDeath;

    //Internal
    InterstitialAd interstitial;

    //Rewarded
    RewardBasedVideoAd rewardBasedVideo;

    //Banner
    BannerView bannerView;

    //Unity
    public string UnityID_Android;
    public string UnityID_IOS;
    public string UnityZoneID;


    private bool isInGame;
    private float currentInterstitialTime;
    private int currentDeaths;

    private bool videoClosed;
    private bool videoReward;

    private bool videoNoFill;
    private Action<bool> onVideoClosed;

    private ShowOptions options;
    #endregion

    protected AdsManager() {
    }

    #region GETTERS/SETTERS
    public bool IsRewardVideoAvailable {
        get {
            return Advertisement.IsReady(UnityZoneID);
        }
    }
    public bool IsInterstitialAvailable {
        get {
            return interstitial.IsLoaded();
        }
    }
    #endregion

    private void Awake() {
        if (FindObjectsOfType(typeof(AdsManager)).Length > 1) {
            Destroy(gameObject);
            return;
        }

        _instance = this;

        MakeNewInterstial();

        RequestBanner();
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
            ShowBanner();
        else
            HideBanner();

        #if UNITY_IPHONE
        if (Advertisement.isSupported) { Advertisement.Initialize(UnityID_IOS); }
        #else
        if (Advertisement.isSupported) { Advertisement.Initialize(UnityID_Android); }
        #endif

        this.options = new ShowOptions();
        options.resultCallback = HandleShowResult;

        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    public void Start() {

        videoNoFill = false;

        EventManager.Instance.onGameStarted += OnStartGame;
        EventManager.Instance.onGameEnded += OnEndGame;

        currentInterstitialTime = 0;
        currentDeaths = 0;

        videoClosed = false;
        videoReward = false;
    }

    public void Update() {
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;

        if(isInGame)
            currentInterstitialTime += Time.deltaTime;

        if (videoNoFill) {
            videoNoFill = false;
            Invoke("RequestRewardBasedVideo", 20);
        }

        if (!videoReward && videoClosed) {
            onVideoClosed(false);
            videoClosed = false;
            videoReward = false;
            onVideoClosed = null;
        } else if (videoReward && videoClosed) {
            onVideoClosed(true);
            videoClosed = false;
            videoReward = false;
            onVideoClosed = null;
        }
    }

    public void ShowBanner() {
        bannerView.Show();
    }

    public void HideBanner() {
        bannerView.Hide();
    }

    private void RequestBanner() {
        #if UNITY_EDITOR
        string adUnitId = "unused";
        #elif UNITY_ANDROID
        string adUnitId = androidBannerId;
        #elif UNITY_IPHONE
        string adUnitId = iosBannerId;
        #else
        string adUnitId = "unexpected_platform";
        #endif

        // Create a smart banner at the bottom of the screen.
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    public void ShowRewardBasedVideo(Action<bool> onVideoPlayed) {
        if (Advertisement.IsReady(UnityZoneID)) {
            Advertisement.Show(UnityZoneID, 
                new ShowOptions()
                {
                    resultCallback = result =>
                    {
                        switch (result)
                        {
                            case ShowResult.Finished:
                                onVideoPlayed(true);
                                break;
                            case ShowResult.Skipped:
                                onVideoPlayed(false);
                                break;
                            case ShowResult.Failed:
                                onVideoPlayed(false);
                                break;
                        }
                    }
                });
        }
    }

    public void ShowInterstitial() {

        var current = PlayerPrefs.GetInt("AdsCounter");

        if(current >= showInterstitialDeath) {
            if (PlayerPrefs.GetInt("RemoveAds") == 0) {
                if (interstitial.IsLoaded())
                    interstitial.Show();
                else if (Advertisement.IsReady())
                    Advertisement.Show();
            }
            current = 0;
        }
        else {
            current += 1;
        }
        PlayerPrefs.SetInt("AdsCounter", current);
    }

    private bool InterstitialConditions() {

        if(GameManager.Instance.hasSavedGames)
            return currentInterstitialTime >= showInterstitialTime || currentDeaths >= showInterstitialDeath;
        else
            return currentInterstitialTime >= showInterstitialTimeFS || currentDeaths >= showInterstitialDeathFS;
    }

    //Called when game begins
    private void OnStartGame() {
        isInGame = true;
    }

    //Called when a player dies 
    private void OnEndGame() {

        isInGame = false;
        currentDeaths += 1;
    }

    #region REWARD_VIDEO_HANDLERS
    public void HandleRewardBasedVideoFailedToLoad(string _errorCode) {
        print("HandleRewardBasedVideoFailedToLoad event received with message: " + _errorCode);
        videoNoFill = true;
    }

    public void HandleRewardBasedVideoOpened() {
        print("HandleRewardBasedVideoOpened event received");
        videoClosed = false;
        videoReward = false;
    }
    #endregion

    public void HandleInterstialAdClosed(object sender, EventArgs args) {
        if (interstitial != null)
            interstitial.Destroy();
        MakeNewInterstial();
    }

    private void MakeNewInterstial() {
        #if UNITY_IPHONE
        interstitial = new InterstitialAd(iosInterstitialId);
        #else
        interstitial = new InterstitialAd(androidInterstitialId);
        #endif

        interstitial.OnAdClosed += HandleInterstialAdClosed;
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    private void RequestRewardBasedVideo() {
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        #if UNITY_IPHONE
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), iosRewardedId);
        #else
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), androidRewardedId);
        #endif
    }

    public void HandleRewardBasedVideoRewarded() {
    }

    //Called when an ad request has successfully loaded.
    public void HandleAdLoaded() {

        if(UIManager.Instance.currentPageIndex == (int)UIIndex.MainMenu || UIManager.Instance.currentPageIndex == (int)UIIndex.Shop)
            ShowBanner();
        else if(UIManager.Instance.currentPageIndex == (int)UIIndex.AboutUs || UIManager.Instance.currentPageIndex == (int)UIIndex.Language)
            ShowBanner();
    }

    //Called when app is paused
    public void OnApplicationPause(bool pause) {
        if (!pause) {
            currentDeaths = 0;
            currentInterstitialTime = 0;
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    #region SINGLETON_PATTERN
    private static AdsManager _instance;
    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static AdsManager Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion
}

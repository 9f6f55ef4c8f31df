/*
 * Shows full-screen ads when other scripts ask, trying Unity Ads first and falling back to a
 * Google Mobile Ads interstitial. Other scripts set the static showInterstitial or showVideo
 * flags. Update polls them each frame, clears them and calls ShowUnity, so a request made while no
 * ad is ready is dropped rather than queued. Start must run first, because it creates and loads
 * the interstitial that ShowUnity checks. Banner and interstitial events are wired to handlers
 * that only write to the log.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class AdsCaller : MonoBehaviour
{
    private BannerView bannerView;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;
    public static bool availibleVideo = false;
    public string interstitialID;
    public string bannerid;
    public string rewardVideoId;
    RewardBasedVideoAd videoAd;
    bool oncead;
    public static bool watch;
    public static bool watched;
    public static bool showInterstitial;
    public static bool showVideo;
    Scene scene;
    // Use this for initialization
    void Start()
    {
        scene = SceneManager.GetActiveScene();
        // Stops the screen from dimming during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        RequestInterstitial();
        // Clears requests left in the static flags, which keep their values across scene loads, so
        // a new scene does not open with an ad.
        showVideo = false;
        showInterstitial = false;
    }
    /// <summary>
    /// Unity Ads is used whenever it is ready and the interstitial is only the fallback. After the
    /// interstitial is shown, a fresh one is requested at once so the next fallback has an ad
    /// loading. If neither is ready, nothing is shown.
    /// </summary>
    public void ShowUnity()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show(new ShowOptions { resultCallback = HandleShowResult });
            print("Unity is available");
        }
        else
        {
            if (interstitial.IsLoaded())
            {
                print("Unity is not available");
                interstitial.Show();
                RequestInterstitial();
            }
        }
    }
    void Update()
    {
        // CanvasManager raises these on a pause and at a mission's end; each request is shown once.
        if (showInterstitial || showVideo)
        {
            showInterstitial = showVideo = false;
            ShowUnity();
        }
    }

    /// <summary>
    /// Only a finished view sets the static watched flag; a skip or a failure leaves it as it was.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                watched = true;
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
    /// <summary>
    /// Builds a request with no targeting, used by both the banner and the interstitial loads.
    /// </summary>
    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
            .Build();
    }

    /// <summary>
    /// Creates a smart-size banner at the top of the screen and starts loading it; each call
    /// replaces the stored banner view.
    /// </summary>
    private void RequestBanner()
    {
        string adUnitId = bannerid;
        this.bannerView =
            new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
        this.bannerView.OnAdLoaded += this.HandleAdLoaded;
        this.bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        this.bannerView.OnAdOpening += this.HandleAdOpened;
        this.bannerView.OnAdClosed += this.HandleAdClosed;
        this.bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;
        this.bannerView.LoadAd(this.CreateAdRequest());
    }
    /// <summary>
    /// Each call builds a new interstitial object, so the handlers below are attached to that
    /// object only, and the field stops pointing at the previous one.
    /// </summary>
    private void RequestInterstitial()
    {
        string adUnitId = interstitialID;
        this.interstitial = new InterstitialAd(adUnitId);

        // Called when an ad request has successfully loaded.
        this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
        // Called when the ad is closed.
        this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;

        // Load the interstitial with the request.
        this.interstitial.LoadAd(this.CreateAdRequest());
    }

    /// <summary>
    /// Shows the stored interstitial only once it has finished loading; unlike ShowUnity, it does
    /// not request a replacement.
    /// </summary>
    private void ShowInterstitial()
    {
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
        else
        {
            MonoBehaviour.print("Interstitial is not ready yet");
        }
    }

    private void ShowRewardBasedVideo()
    {
        if (this.rewardBasedVideo.IsLoaded())
        {
            this.rewardBasedVideo.Show();
        }
        else
        {
            MonoBehaviour.print(
                "Reward based video ad is not ready yet");
        }
    }

    #region Banner callback handlers

    /// <summary>
    /// The banner handlers only write to the log.
    /// </summary>
    public void HandleAdLoaded(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: "
                            + args.Message);
    }

    public void HandleAdOpened(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    public void HandleAdClosed(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }

    #endregion

    #region Interstitial callback handlers

    /// <summary>
    /// The interstitial handlers only log; the load-failure message is taken from the event
    /// arguments.
    /// </summary>
    public void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }

    #endregion
}

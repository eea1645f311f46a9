/*
 * Loads three Google Mobile Ads formats when the component starts: a bottom banner, an
 * interstitial and a rewarded video. ShowInterstitial and ShowRewardedVideo show their ad only if
 * it has loaded, then request the next one. A completed rewarded video is routed to a manager
 * found in the active scene, chosen by the scene's name.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
public class Admob_Runner : MonoBehaviour {

    /// <summary>
    /// Ad unit ids are set in the Inspector and passed unchanged to the ad constructors and LoadAd.
    /// </summary>
    public string _bannerId;
    public string _interstitialId;
    public string _videoId;

    private BannerView bannerView;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd videoView;
    void Start () {
		RequestBanner();
        RequestInterstitial();
        LoadRewardedVideoAd();
    }
    void RequestBanner()
    {
        // Outside the scene named "Main" no banner is created and bannerView stays null, which is
        // why OnDestroy checks it before destroying.
        if (SceneManager.GetActiveScene().name == "Main")
        {
            bannerView = new BannerView(_bannerId, AdSize.Banner, AdPosition.Bottom);

            AdRequest request = new AdRequest.Builder().Build();
            bannerView.LoadAd(request);
        }
    }
    void RequestInterstitial()
    {
        // The previous interstitial is destroyed before it is replaced, so only the newest
        // instance, with its own closed handler, is kept.
        if (interstitial != null) interstitial.Destroy();
        interstitial = new InterstitialAd(_interstitialId);
        interstitial.OnAdClosed += InterstitialHandelClosed;

        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }
    void LoadRewardedVideoAd()
    {
        // Instance is one shared object, so a reward from it reaches every handler still
        // subscribed to it.
        videoView = RewardBasedVideoAd.Instance;

        AdRequest request = new AdRequest.Builder().Build();
        videoView.LoadAd(request, _videoId);
        // Removing before adding keeps a single reward handler on the shared rewarded video
        // instance, however often it reloads; OnDestroy removes it when the scene goes.
        videoView.OnAdRewarded -= VideoHandelReward;
        videoView.OnAdRewarded += VideoHandelReward;
    }
    void OnDestroy()
    {
        if (bannerView != null) bannerView.Destroy();
        RewardBasedVideoAd.Instance.OnAdRewarded -= VideoHandelReward;
    }
    void InterstitialHandelClosed(object sender, System.EventArgs args)
    {
        Debug.Log("Interstitial closed");
    }
    void VideoHandelReward(object sender, System.EventArgs args)
    {
        // In any scene other than "Main" or "Game" the reward has no effect.
        switch (SceneManager.GetActiveScene().name)
        {
            case "Main":
                FindObjectOfType<MainManager>().OtherButtons("RewardedVideo");
                break;
            case "Game":
                FindObjectOfType<InterfaceManager>().RewardedVideo();
                break;
        }
        
    }
    
    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();

        }
        // A new interstitial is requested whether or not one was shown.
        RequestInterstitial();

    }
    public void ShowRewardedVideo()
    {
        if (videoView.IsLoaded())
        {
            videoView.Show();
        }
        LoadRewardedVideoAd();
    }

}

/*
 * Serves rewarded and plain video ads through Unity Ads, and interstitial and banner ads through
 * AdMob, from one scene object that persists across scene loads. Start requests all three formats.
 * A rewarded request that finds no ready video falls back to the interstitial path. A finished
 * video and a closed interstitial both raise VideoAdFinishEvent with the VideoAdType stored by the
 * last request. An interstitial only shows on every (m_MaxAd + 1)th call, counted in m_CurrentAd.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class AdManager : MonoBehaviour
{
  /// <summary>
  /// Set by the first Awake, or found lazily by the Instance getter.
  /// </summary>
  private static AdManager m_Instance;

  public static event Action<VideoAdType> VideoAdFinishEvent;

  /// <summary>
  /// Kept between a show call and its callback so that listeners learn which reward the ad was for;
  /// ShowInterstitialAdLevelFailed resets it to None.
  /// </summary>
  private VideoAdType videoAdType;

  private InterstitialAd m_Interstitial;

  /// <summary>
  /// Calls skipped between interstitial shows. With 2, calls one and two only count to 1 and 2, and
  /// the third call resets the count to 0 and shows.
  /// </summary>
  [SerializeField] private int m_MaxAd;
  private int m_CurrentAd;

  [SerializeField] private bool m_IsTestAds;

  public static AdManager Instance
  {
    get
    {
      if (m_Instance == null)
      {
        m_Instance = FindObjectOfType<AdManager>();
      }

      return m_Instance;
    }
  }

  public BannerView bannerView;

  /// <summary>
  /// The first instance wins; a later duplicate destroys its own game object.
  /// </summary>
  private void Awake()
  {
    if (!m_Instance)
    {
      m_Instance = this;
    }
    else
    {
      Destroy(gameObject);
    }

    DontDestroyOnLoad(gameObject);
  }

  void Start()
  {
    RequestVideoAd();
    RequestInterstitial();
    RequestBanner();
  }

  void RequestVideoAd()
  {
    string gameId = null;

    // Android
    gameId = "YOUR_UNITY_ADS_GAME_ID";

    if (Advertisement.isSupported && !Advertisement.isInitialized)
      Advertisement.Initialize(gameId, m_IsTestAds);
  }

  public void ShowRewardAd(VideoAdType videoAdType)
  {
    this.videoAdType = videoAdType;

    // Plays only when the rewarded placement is loaded. Otherwise the call goes to the
    // interstitial counter, whose close handler raises the finish event with this same stored
    // type.
    if (Advertisement.IsReady("rewardedVideo"))
    {
      var options = new ShowOptions { resultCallback = AdCallBackHandler };

      Advertisement.Show("rewardedVideo", options);
    }
    else
    {
      ShowInterstitialAd();
    }
  }

  void AdCallBackHandler(ShowResult result)
  {
    switch (result)
    {
      // Only a fully watched video notifies listeners; skipped and failed results raise nothing.
      case ShowResult.Finished:
        if (VideoAdFinishEvent != null)
          VideoAdFinishEvent(videoAdType);

        break;

      case ShowResult.Skipped:
        break;

      case ShowResult.Failed:
        break;
    }
  }

  public void ShowVideoAd()
  {
    if (Advertisement.IsReady())
    {
      Advertisement.Show();
    }
    else
    {
      // Initializes Unity Ads again if needed, then counts toward an interstitial with the reward
      // type cleared.
      RequestVideoAd();

      ShowInterstitialAdLevelFailed();
    }
  }

  #region Admob

  void RequestInterstitial()
  {
    string adUnitId;

    // Android
    adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

    // Destroys the previous ad before replacing it, so only one interstitial is held at a time.
    if (m_Interstitial != null)
    {
      m_Interstitial.Destroy();
    }

    m_Interstitial = new InterstitialAd(adUnitId);

    AdRequest request = new AdRequest.Builder().Build();

    m_Interstitial.LoadAd(request);

    m_Interstitial.OnAdClosed += HandleInterstitialClosed;
  }

  public void RequestBanner()
  {
    string bannerId;

    // Android
    bannerId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";

    bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);

    AdRequest request = new AdRequest.Builder().Build();

    bannerView.LoadAd(request);
  }

  public void ShowBanner()
  {
    if (bannerView != null)
    {
      bannerView.Show();
    }
  }

  public void HideBanner()
  {
    if (bannerView != null)
    {
      bannerView.Hide();
    }
  }

  public void ShowInterstitialAd()
  {
    if (m_CurrentAd == m_MaxAd)
    {
      m_CurrentAd = 0;

      if (m_Interstitial.IsLoaded())
      {
        m_Interstitial.Show();
      }
    }
    else
    {
      m_CurrentAd++;

      // Between shows, requests a new interstitial if the current one is not loaded, so one is
      // ready when the count comes round.
      if (!m_Interstitial.IsLoaded())
      {
        RequestInterstitial();
      }
    }
  }

  public void ShowInterstitialAdLevelFailed()
  {
    videoAdType = VideoAdType.None;

    ShowInterstitialAd();
  }

  private void HandleInterstitialClosed(object sender, EventArgs args)
  {
    // Loads the next interstitial on the same object before reporting the stored type, which is
    // None after ShowInterstitialAdLevelFailed.
    AdRequest request = new AdRequest.Builder().Build();

    m_Interstitial.LoadAd(request);

    if (VideoAdFinishEvent != null)
      VideoAdFinishEvent(videoAdType);
  }
  #endregion
}

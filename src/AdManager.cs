/*
 * Wraps Unity Ads: one instance survives scene loads, listens to ad events and initializes the SDK
 * for the selected store in Start. Each show method checks that its placement is ready and
 * otherwise does nothing. The reward methods store a callback, show a rewarded ad or else an
 * interstitial, and the finish handler runs and clears that callback only after a fully watched
 * ad.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;
public class AdManager : MonoBehaviour,IUnityAdsListener
{
    public bool isTestAds = true;
    string AppStoreID = "YOUR_APPSTORE_GAME_ID";
    string GooglePlayID = "YOUR_GOOGLEPLAY_GAME_ID";
    public string IntertitialAd = "video";
    public string RewardedVideoAd = "rewardedVideo";
    public string BannerAd = "banner";
    public static AdManager Instance;

    public enum Plantform
    {
        GooglePlay,AppStore
    }
   
    public  Plantform plantform;

    private void Awake()
    {
        // Each Awake overwrites Instance, so with several AdManagers the last one awoken is the
        // one reached through Instance.
        Instance = this;
        DontDestroyOnLoad(this.gameObject);
        // Registering here, before Start initializes the SDK, lets finish events reach
        // OnUnityAdsDidFinish.
        Advertisement.AddListener(this);
    }
    private void Start()
    {
        InitAds();
    }
   
    void InitAds()
    {
        if(plantform == Plantform.GooglePlay)
        {
            Advertisement.Initialize(GooglePlayID, isTestAds);
        }
        else if (plantform == Plantform.AppStore)
        {
            Advertisement.Initialize(AppStoreID, isTestAds);
        }
    }

    public void PlayInterestitialAd()
    {
        if(Advertisement.IsReady(IntertitialAd))
        {
            Advertisement.Show(IntertitialAd);
        }
    }

    public void PlayRewardedVideoAd()
    {
        if (Advertisement.IsReady(RewardedVideoAd))
        {
            Advertisement.Show(RewardedVideoAd);
        }
    }
    public void PlayBanner()
    {
        if (Advertisement.IsReady(BannerAd))
        {
            Advertisement.Banner.SetPosition(BannerPosition.BOTTOM_CENTER);
            Advertisement.Banner.Show(BannerAd);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnUnityAdsReady(string placementId)
    {
       
    }

    public void OnUnityAdsDidError(string message)
    {
     
    }

    public void OnUnityAdsDidStart(string placementId)
    {
   
    }

    public void OnUnityAdsDidFinish(string placementId, ShowResult showResult)
    {
       
        // Only a Finished result pays out; for any other result the stored callback is left
        // untouched.
        if(showResult == ShowResult.Finished)
        {
            if (placementId == IntertitialAd)
            {
                AdsCallback?.Invoke();
                print("intertitial done");
            }
            else if (placementId == RewardedVideoAd)
            {
                AdsCallback?.Invoke();

                print("rewarded done");
            }
            // Paid once: a later ad shown through the play methods gives nothing again.
            AdsCallback = null;
            print("finish!!!!");
        }
    }

    public bool IsAdsReady
    {
        get
        {
            // True when either placement can play, matching the fallback order used by PlayAd.
            return Advertisement.IsReady(RewardedVideoAd) ||
                Advertisement.IsReady(IntertitialAd);
        }
    }

    Action AdsCallback;
    void PlayAd(Action acb)
    {
        // Clearing before adding keeps a single callback, so a reward still pending from an
        // earlier call is dropped.
        AdsCallback = null;
        AdsCallback += acb;

        // If neither placement is ready, nothing is shown and the callback waits for a later
        // finished ad.
        if (Advertisement.IsReady(RewardedVideoAd))
        {
            Advertisement.Show(RewardedVideoAd);
        }else if (Advertisement.IsReady(IntertitialAd))
        {
            Advertisement.Show(IntertitialAd);
        }
    }
    public void PlayAdAddEnergy()
    {
        PlayAd(() => {

            // Adds 5 energy per fully watched ad.
            FindObjectOfType<UI_Manager>().AddEnergy(5);
        });
    }

    public void PlayAdAddLife()
    {
       

        PlayAd(() => {
            FindObjectOfType<UI_Manager>().AddLife(2);

        });
    }

    public void PlayAdToContinue()
    {
        PlayAd(() => {

            Manager.Instance.ReliveByAds();
        });
    }
}

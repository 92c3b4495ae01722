using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using GoogleMobileAds.Api;
public class AdmobIntegration : MonoBehaviour {
    private InterstitialAd interstitial;
    private BannerView bannerView;
    private InterstitialAd interstitialInHouse;
    private BannerView bannerViewBig;

    // Use this for initialization
    void Start () {
    }

    public void RequestBanner()
    {
#if UNITY_EDITOR
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

        
#elif UNITY_ANDROID
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
#elif UNITY_IPHONE
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
#else
        string adUnitId = "unexpected_platform";
#endif

        // Create a banner at the bottom of the screen, sized by screen diagonal.
        if (GameManager.instance.screenInch >= 4.9 && GameManager.instance.screenInch <= 5.4)
        {
            AdSize adaptiveSize = new AdSize(320, 32);
            bannerView = new BannerView(adUnitId, adaptiveSize, AdPosition.Bottom);
        }
        else if (GameManager.instance.screenInch > 5.4 && GameManager.instance.screenInch <= 6.4)
        {
            AdSize adaptiveSize = new AdSize(320, 35);
            bannerView = new BannerView(adUnitId, adaptiveSize, AdPosition.Bottom);
        }
        else if (GameManager.instance.screenInch > 6.4)
        {
            bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
            
        }
        else
        {
            AdSize adaptiveSize = new AdSize(320, 27);
            bannerView = new BannerView(adUnitId, adaptiveSize, AdPosition.Bottom);
        }

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the banner with the request.
        bannerView.LoadAd(request);

    }

    public void RequestInterstitial()
    {
#if UNITY_EDITOR
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
#elif UNITY_ANDROID
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

#elif UNITY_IPHONE
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

#else
        string adUnitId = "unexpected_platform";
#endif

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);

        // Create an ad request tagged for child-directed treatment.
        AdRequest request = new AdRequest.Builder().TagForChildDirectedTreatment(true).Build();
        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);
    }

    public void RequestInterstitialInHouse()
    {
#if UNITY_EDITOR
        string adUnitId = "YOUR_IN_HOUSE_INTERSTITIAL_AD_UNIT_ID";
#elif UNITY_ANDROID
        string adUnitId = "YOUR_IN_HOUSE_INTERSTITIAL_AD_UNIT_ID";

#elif UNITY_IPHONE
        string adUnitId = "YOUR_IN_HOUSE_INTERSTITIAL_AD_UNIT_ID";

#else
        string adUnitId = "unexpected_platform";
#endif

        // Initialize an InterstitialAd.
        this.interstitialInHouse = new InterstitialAd(adUnitId);

        // Create an ad request tagged for child-directed treatment.
        AdRequest request = new AdRequest.Builder().TagForChildDirectedTreatment(true).Build();
        // Load the interstitial with the request.
        this.interstitialInHouse.LoadAd(request);

    }

    public void Showinterstitial()
    {
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
    }


    public void ShowinterstitialInHouse()
    {
        if (this.interstitialInHouse.IsLoaded())
        {
            this.interstitialInHouse.Show();
        }
    }

    public void ShowBigBanner(bool isBigBanner)
    {
        if (GameManager.instance.screenInch < 6.4)
        {
            if (isBigBanner)
            {
                bannerView.Hide();

#if UNITY_EDITOR
                string adUnitId = "YOUR_BANNER_AD_UNIT_ID";


#elif UNITY_ANDROID
                string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
#elif UNITY_IPHONE
                string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
#else
                string adUnitId = "unexpected_platform";
#endif
                // The big banner of an earlier call is destroyed before a new one replaces it.
                if (bannerViewBig != null)
                {
                    bannerViewBig.Destroy();
                }
                bannerViewBig = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

                // Create an empty ad request.
                AdRequest request = new AdRequest.Builder().Build();
                // Load the banner with the request.
                bannerViewBig.LoadAd(request);
                bannerViewBig.Show();
            }
            else
            {
                if (bannerViewBig != null)
                {
                    bannerViewBig.Hide();
                }
                bannerView.Show();
            }
        }
    }

    public void HideAllBanner()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
        if (bannerViewBig != null)
        {
            bannerViewBig.Hide();
        }
    }

    public void ShowBanner()
    {
        if (bannerView != null)
        {
            bannerView.Show();
        }
    }
}

// Stand-in for the ads plugin that ADManger calls (GoogleMobileAd, GoogleMobileAdBanner,
// GADBannerSize). No ad network is reached: a banner is on screen until hidden, and a shown
// interstitial is a line on the console that the player closes at once.
using System;
using UnityEngine;

public enum GADBannerSize
{
    SMART_BANNER
}

public class GoogleMobileAdBanner
{
    public bool IsOnScreen = true;

    /// <summary>
    /// SMART_BANNER's pixel height follows the screen: 32 up to 400 px, 50 up to 720, 90 above.
    /// </summary>
    public int height
    {
        get { return Screen.height <= 400 ? 32 : Screen.height <= 720 ? 50 : 90; }
    }

    public void Show()
    {
        IsOnScreen = true;
    }

    public void Hide()
    {
        IsOnScreen = false;
    }
}

public class GoogleMobileAdController
{
    public Action OnInterstitialLoaded = delegate { };
    public Action OnInterstitialClosed = delegate { };
    public Action OnInterstitialOpened = delegate { };
}

public static class GoogleMobileAd
{
    public static GoogleMobileAdController controller = new GoogleMobileAdController();
    static bool isInterstitialLoaded;

    public static void Init()
    {
    }

    public static void SetBannersUnitID(string android, string ios, string wp8)
    {
    }

    public static void SetInterstisialsUnitID(string android, string ios, string wp8)
    {
    }

    public static void AddTestDevice(string deviceId)
    {
    }

    public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        return new GoogleMobileAdBanner();
    }

    /// <summary>
    /// Each request loads one, in place of any that is loaded, and reports it.
    /// </summary>
    public static void LoadInterstitialAd()
    {
        isInterstitialLoaded = true;
        Debug.Log("Interstitial loaded");
        controller.OnInterstitialLoaded();
    }

    public static void ShowInterstitialAd()
    {
        if (!isInterstitialLoaded)
        {
            return;
        }
        isInterstitialLoaded = false;
        controller.OnInterstitialOpened();
        Debug.Log("Interstitial shown");
        controller.OnInterstitialClosed();
    }
}

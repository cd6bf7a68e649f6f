/*
 * Holds state shared across scripts and scenes in a plain C# singleton that is created on first
 * access to Instance. It is not a MonoBehaviour, so scene loads do not destroy it and its fields
 * keep their values. Ad display is passed on to ADManger.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager
{
    private static GameManager instance;
    public bool isGamePaused;
    public Image objZoom;
    public bool isHeadShot;
    public int Bullets;
    public int adsCounter;
    public int tutorialStep;

    public string googleBanneriOSID = "INSERT_IOS_BANNER_AD_UNIT_ID_HERE";
    public string googleInterstitialiOSID = "INSERT_IOS_INTERSTITIAL_AD_UNIT_ID_HERE";

    public static string googleBannerAndoidID = "INSERT_ANDROID_BANNER_AD_UNIT_ID_HERE";
    public static string googleInterstitialAndoidID = "INSERT_ANDROID_INTERSTITIAL_AD_UNIT_ID_HERE";

    public bool isSlow;

    public bool isLog = true;
    /// <summary>
    /// This starts true, so rounds run in tutorial mode unless something changes the flag.
    /// </summary>
    public bool isToturial = true;


    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }


    public void RequestBanner()
    {
    }

    public void ShowBanner()
    {

        ADManger.Show();
    }

    public void RequestInterstitial()
    {
    }

    public void ShowInterstitial()
    {
        ADManger.ShowInterstitial();
    }
}

/*
 * Serves banner and interstitial ads through GoogleMobileAd from one lazily created object that
 * survives scene changes. Init must run first: before the show date or when offline it does
 * nothing, and otherwise it registers the unit IDs and interstitial callbacks, creates a
 * top-centre smart banner and starts loading an interstitial. Static helpers then show or hide the
 * banner, report its height, and show interstitials.
 */
using UnityEngine;
using System;

public class ADManger : MonoBehaviour
{
	static string androidBanner="YOUR_ANDROID_BANNER_UNIT_ID";    
	static string androidInterstitial= "YOUR_ANDROID_INTERSTITIAL_UNIT_ID";  
	static string iosBanner="YOUR_IOS_BANNER_UNIT_ID";   
	static string iosInterstitial="YOUR_IOS_INTERSTITIAL_UNIT_ID";
	private static DateTime showDate = new DateTime(2014,8,18);
	
	
	public static int ADHight
	{
		get
		{
			if (inter.banner1 == null)
				return 0;
			if( !inter.banner1.IsOnScreen)
				return 0;
			
			// Scales the banner's pixel height to a 720-pixel-tall reference screen, multiplying
			// before the integer division: a 100 px banner on a 1440 px screen gives 50.
			return inter.banner1.height*720/Screen.height;
		}
	}
	
	public static string getAdmobBannerId
	{
		get
		{
			return androidBanner;
		}
	}
	
	private bool IsInterstisialsAdReady;
	bool isInit;
	GoogleMobileAdBanner banner1;
	static ADManger _inter;
	/// <summary>
	/// The first access creates a GameObject holding this component and marks it DontDestroyOnLoad,
	/// so the banner and callbacks outlive scene loads.
	/// </summary>
	public static ADManger inter
	{
		get{
			if (_inter==null){
				GameObject go = new GameObject();
				go.AddComponent<ADManger>();
				DontDestroyOnLoad(go);
				_inter=go.GetComponent<ADManger>();
			}
			return _inter;
			
		}
	}
	
	public void Init()
	{
		// Before the show date or when offline, no banner is created here or on a scene load.
		if( !isShowDate )
			return;
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log("Not Reachable");
			return;
		}
		Debug.Log("InitAD");
		isInit = true;
		GoogleMobileAd.Init();
		GoogleMobileAd.SetBannersUnitID(androidBanner,iosBanner,string.Empty);
		GoogleMobileAd.SetInterstisialsUnitID(androidInterstitial,iosInterstitial,string.Empty);
		GoogleMobileAd.AddTestDevice("YOUR_TEST_DEVICE_ID");
		
		GoogleMobileAd.controller.OnInterstitialLoaded+=OnInterstisialsLoaded;
		GoogleMobileAd.controller.OnInterstitialClosed+=OnInterstisialsClosed;
		GoogleMobileAd.controller.OnInterstitialOpened+=OnInterstisialsOpen;
		
		//ADバナー
		banner1 = GoogleMobileAd.CreateAdBanner(TextAnchor.UpperCenter,GADBannerSize.SMART_BANNER);
		
		//インスタシャルの読み込み
		GoogleMobileAd.LoadInterstitialAd();
	}
	
	
	void OnLevelWasLoaded()
	{
		// Recreates the banner after a scene load only when Init got past its checks and no banner
		// exists.
		if( isInit && banner1 == null )
		{
			banner1 = GoogleMobileAd.CreateAdBanner(TextAnchor.UpperCenter,GADBannerSize.SMART_BANNER);
		}
	}
	
	
	public static void ShowInterstitial()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log("Not Reachable");
			return;
		}
		
		GoogleMobileAd.ShowInterstitialAd();
		// Requests the next interstitial right after showing one, so a later call has one loading.
		GoogleMobileAd.LoadInterstitialAd();
		
	}
	
	public static void Hide()
	{
		if(inter.banner1!=null){
			inter.banner1.Hide();
		}
	}
	
	public static void Show()
	{
		if(inter.banner1!=null){
			inter.banner1.Show();
		}
	}
	
	private void OnInterstisialsClosed()
	{
		GoogleMobileAd.LoadInterstitialAd();
		IsInterstisialsAdReady =true;
	}
	
	private void OnInterstisialsLoaded()
	{
		IsInterstisialsAdReady =true;
	}
	
	private void OnInterstisialsOpen()
	{
		IsInterstisialsAdReady =false;
	}
	
	public static bool isShowDate
	{
		get{
		
			DateTime today = DateTime.Now;
			// A result of zero or less means the show date is today or earlier in local time.
			if(DateTime.Compare( showDate, today) <= 0){
				Debug.Log( "Is Show AD Date." );
				return true;
			}
			
			return false;
		}
	}
	
}

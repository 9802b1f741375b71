/*
 * Starts several ad SDKs once per process and shows a full-screen ad on request. Start is a
 * coroutine: the static justOnceForStart flag keeps later instances from initialising again, and
 * after a one-second wait it prefetches interstitials and adds a bottom banner. showFullAd tries
 * sources in a fixed order (cached Chartboost interstitial, ready AdMob interstitial, Heyzap
 * incentivized, Heyzap interstitial, Flurry) and refetches whichever one it shows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class admanagers : MonoBehaviour {

	static private int count = 3;
    static private int admobfullCount = 3;
	static int admobCount = 5;
	static bool justOnceForStart = false;
	
	IEnumerator Start () {
		Debug.Log("started ads");
		if (!justOnceForStart)
		{
			justOnceForStart = true;
			
			HeyzapAds.start(HeyzapAds.FLAG_NO_OPTIONS);
			AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");
			FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", true, true);
            ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", true);
			yield return new WaitForSeconds(1);

			HZInterstitialAd.fetch("ballAd");
			HZIncentivizedAd.fetch();
			AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
			AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
			FlurryAndroid.fetchAdsForSpace("bigAd", FlurryAdPlacement.FullScreen);
			ChartboostAndroid.cacheInterstitial(null);
			mCCount = 0; // needed on next times.
		}
	}
	static int mCCount = 0;
	
	static void leadboltShowFull()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		using (AndroidJavaObject leadboltAds = new AndroidJavaObject("com.unity.wrapper.LeadBoltUnity", currentActivity))
		{
			// leadbolt only, nothing else
			leadboltAds.Call("loadAd","YOUR_LEADBOLT_SECTION_ID");
		}
	}


	public void adshowForJS () {
		showFullAd ();
	}
	static float lastTime;
	static float lastShowTime = 0;

	static public void showFullAd () {
		// Allows one attempt per 20 seconds of level time; lastShowTime is static while
		// timeSinceLevelLoad restarts with each level, so a stamp of 50 blocks calls in a new
		// level until its time reaches 70.
		if ((Time.timeSinceLevelLoad - lastShowTime) < 20)
			return;
		lastShowTime = Time.timeSinceLevelLoad;

		Debug.Log("Android full add called");
		// The stamp is set before this check, so calls in the editor still start a 20-second
		// window.
		if (Application.isEditor)
			return;

		if (ChartboostAndroid.hasCachedInterstitial(null)) 
		{
			ChartboostAndroid.showInterstitial(null);
		}
		else 
		{
			// admobCount starts at 5 and only decreases, so AdMob serves at most five
			// interstitials per process.
			if (AdMobAndroid.isInterstitalReady() && admobCount>0) 
			{
				AdMobAndroid.displayInterstital();
				AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
				admobCount--;
			}
			else 
			{
					if (HZIncentivizedAd.isAvailable()) 
					{
						HZIncentivizedAd.show();
						HZIncentivizedAd.fetch();
						
					} 
					else if (HZInterstitialAd.isAvailable("ballAd")) 
					{
						HZInterstitialAd.show("ballAd");
						HZInterstitialAd.fetch("ballAd");
					} 
					else
					    FlurryAndroid.displayAd("bigAd", FlurryAdPlacement.FullScreen, 40);
				
			}
		}
		
	}
	public static void logEvent (string s) {}
	
	void Updates () {
		if (Input.touchCount > 2 ) {
			showFullAd ();
		}				
		
	}
}

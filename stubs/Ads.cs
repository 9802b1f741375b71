// Plain stand-ins for the Heyzap, AdMob, Flurry and Chartboost ad SDK plug-ins: no network is called.
// Every call prints one line, network and call; an ad that was fetched, cached or requested is ready
// until it is shown, and showing uses it up. Banners and sessions only print.
using UnityEngine;

/// <summary>
/// A fetch, request or cache marks an ad ready at once here, unlike the real SDKs, which load ads
/// over the network and can fail or finish later.
/// </summary>
static class AdNetwork
{
    public static bool Say(string call, bool answer = true)
    {
        Debug.Log(call);
        return answer;
    }
    public static bool Show(string call, ref bool ready)
    {
        Debug.Log(call + (ready ? "" : ": no ad ready"));
        bool shown = ready;
        ready = false;
        return shown;
    }
}

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;
    public static void start(int flags) { AdNetwork.Say("Heyzap start"); }
}

public static class HZInterstitialAd
{
    /// <summary>
    /// Only the most recent tag is remembered, so fetching a second tag makes the first one
    /// unavailable. The real Heyzap SDK can hold ads for several tags at once.
    /// </summary>
    static string fetchedTag;
    public static void fetch(string tag) { fetchedTag = tag; AdNetwork.Say("Heyzap interstitial fetch " + tag); }
    public static bool isAvailable(string tag) { return AdNetwork.Say("Heyzap interstitial available " + tag + ": " + (fetchedTag == tag), fetchedTag == tag); }
    public static void show(string tag)
    {
        bool ready = fetchedTag == tag;
        if (AdNetwork.Show("Heyzap interstitial show " + tag, ref ready)) fetchedTag = null;
    }
}

public static class HZIncentivizedAd
{
    static bool ready;
    public static void fetch() { ready = AdNetwork.Say("Heyzap rewarded fetch"); }
    public static bool isAvailable() { return AdNetwork.Say("Heyzap rewarded available: " + ready, ready); }
    public static void show() { AdNetwork.Show("Heyzap rewarded show", ref ready); }
}

public enum AdMobAndroidAd { smartBanner }
public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroid
{
    static bool ready;
    public static void init(string publisherId) { AdNetwork.Say("AdMob init"); }
    public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement) { AdNetwork.Say("AdMob banner " + type + " " + placement); }
    public static void requestInterstital(string unitId) { ready = AdNetwork.Say("AdMob interstitial request"); }
    public static bool isInterstitalReady() { return AdNetwork.Say("AdMob interstitial ready: " + ready, ready); }
    public static void displayInterstital() { AdNetwork.Show("AdMob interstitial show", ref ready); }
}

public enum FlurryAdPlacement { FullScreen }

public static class FlurryAndroid
{
    static string fetchedSpace;
    public static void onStartSession(string apiKey, bool logUseOfCrashReports, bool enableTestAds) { AdNetwork.Say("Flurry session start"); }
    public static void fetchAdsForSpace(string space, FlurryAdPlacement placement) { fetchedSpace = space; AdNetwork.Say("Flurry fetch " + space); }
    public static void displayAd(string space, FlurryAdPlacement placement, long timeout)
    {
        bool ready = fetchedSpace == space;
        if (AdNetwork.Show("Flurry show " + space, ref ready)) fetchedSpace = null;
    }
}

public static class ChartboostAndroid
{
    static bool cached;
    public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession) { AdNetwork.Say("Chartboost init"); }
    public static void cacheInterstitial(string location) { cached = AdNetwork.Say("Chartboost interstitial cache"); }
    public static bool hasCachedInterstitial(string location) { return AdNetwork.Say("Chartboost interstitial cached: " + cached, cached); }
    public static void showInterstitial(string location) { AdNetwork.Show("Chartboost interstitial show", ref cached); }
}

// Stand-in for the MoPub ad service: no ad network is reached; it logs what would be shown.
using System.Collections.Generic;
using UnityEngine;

public static class MoPubAds
{
    public static string _interstitialOnSelectionId = "interstitial-on-selection";
    public static readonly List<string> shown = new List<string>();
    static readonly List<string> loaded = new List<string>();

    public static void loadAd(string adUnitId) { loaded.Add(adUnitId); }
    public static void showBanner() { Show("banner"); }

    // Only a loaded interstitial is shown, once.
    public static void showAd(string adUnitId)
    {
        if (loaded.Remove(adUnitId)) Show("interstitial " + adUnitId);
    }

    static void Show(string ad)
    {
        shown.Add(ad);
        Debug.Log("ad shown: " + ad);
    }
}

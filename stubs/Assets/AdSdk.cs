// Stand-in for the publisher's ad SDK (an ad service): each request is logged and nothing is shown.
using UnityEngine;

public static class MyAdvertisementManager
{
    public static void OnShowInnerAds(int type) { Debug.Log("ads: inner ad " + type + " requested"); }
    public static void OnShowVideoAds() { Debug.Log("ads: video ad requested"); }
}

public static class YAdsController
{
    public static void ShowNativeInteractionAD(int type, string place) { Debug.Log("ads: native ad " + type + " " + place + " requested"); }
}

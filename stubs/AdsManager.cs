// Stand-in for the ad service: no network and no reward; it counts the interstitial requests and
// prints an interstitial every third one.
using System;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    public int interstitialCounter;

    public void showInterstitialAdsInCounter()
    {
        interstitialCounter++;
        if (interstitialCounter % 3 == 0)
            Console.WriteLine("Interstitial ad shown");
    }
}

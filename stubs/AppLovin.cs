// Stand-in for the AppLovin ad service, which is not rebuilt: no network and no ad; each call
// prints what it did.
using System;

public static class AppLovin
{
    public static void InitializeSdk()
    {
        Console.WriteLine("AppLovin started");
    }

    public static void ShowInterstitial()
    {
        Console.WriteLine("AppLovin interstitial shown");
    }
}

// Stand-in for the Heyzap ads SDK: there is no ad network here, so no ad is ever available;
// each call is printed as "heyzap CALL".
using System;

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;

    public static void start(string publisherId, int options) => Console.WriteLine("heyzap start " + publisherId);
}

public static class HZVideoAd
{
    public static bool isAvailable(string tag)
    {
        Console.WriteLine("heyzap video isAvailable " + tag);
        return false;
    }

    public static void show(string tag) => Console.WriteLine("heyzap video show " + tag);
}

public static class HZInterstitialAd
{
    public static bool isAvailable(string tag)
    {
        Console.WriteLine("heyzap interstitial isAvailable " + tag);
        return false;
    }

    public static void show(string tag) => Console.WriteLine("heyzap interstitial show " + tag);
}

// Stand-in for the ad services (outside services that can't be reached here): prints what would be shown; a rewarded video counts as watched.
using UnityEngine;

public class ConsoliAds
{
    public static ConsoliAds Instance = new ConsoliAds();

    public string productName = "ExampleGame";
    public string moreFunURL = "https://examplestudio.example/apps/";
    public string rateUsURL = "https://examplestudio.example/rate/";
    public LevelSelectionScript levelSelectionScript;
    public RobotSelectionHandler robotSelectionHandler;

    public void LogScreen(string text)
    {
        Debug.Log(text);
    }

    public string MoreFunURL()
    {
        return moreFunURL;
    }

    public string RateUsURL()
    {
        return rateUsURL;
    }
}

public static class ConsoliGSSUtills
{
    public static void showBanner()
    {
        Debug.Log("Ad: banner shown");
    }

    public static void hideBanner()
    {
        Debug.Log("Ad: banner hidden");
    }

    public static void showAd(int place)
    {
        Debug.Log("Ad: interstitial shown at place " + place);
    }
}

public static class ConsoliPELDERIXUtills
{
    public static void showBanner()
    {
        Debug.Log("Ad: banner shown");
    }

    public static void showExitAd()
    {
        Debug.Log("Ad: exit ad shown");
    }

    public static void showRewardedVideo()
    {
        Debug.Log("Ad: rewarded video watched");
        if (GameConstants.addCoins)
        {
            GameConstants.addCoins = false;
            ConsoliAds.Instance.robotSelectionHandler.AddCoinsForWatchVideo();
        }
        else ConsoliAds.Instance.levelSelectionScript.startWatchVideoLevel();
    }
}

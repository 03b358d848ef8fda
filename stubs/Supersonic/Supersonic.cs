// Stand-in for the Supersonic ads SDK (Supersonic.Agent): an ad is always there; showing one finishes it at once and raises the SDK's events.
using System.Collections.Generic;

public class Supersonic
{
    private static Supersonic agent;

    // Test hooks: AdsAvailable false answers as a device with no ad to show; the list keeps the rewarded videos shown.
    public static bool AdsAvailable = true;
    public static readonly List<string> ShownRewardedVideos = new List<string>();

    public static Supersonic Agent
    {
        get
        {
            if (agent == null)
            {
                agent = new Supersonic();
            }
            return agent;
        }
    }

    public void start(string appKey)
    {
    }

    public void initRewardedVideo(string appKey, string userId)
    {
    }

    public bool isRewardedVideoAvailable()
    {
        return AdsAvailable;
    }

    public bool isRewardedVideoPlacementCapped(string placementName)
    {
        return false;
    }

    // The video plays to its end at once and the player is rewarded.
    public void showRewardedVideo(string placementName)
    {
        if (!AdsAvailable)
        {
            return;
        }
        ShownRewardedVideos.Add(placementName);
        SupersonicEvents.RaiseRewardedVideoAdRewarded(new SupersonicPlacement());
    }

    public void initInterstitial(string appKey, string userId)
    {
    }

    public void loadInterstitial()
    {
    }

    public bool isInterstitialReady()
    {
        return AdsAvailable;
    }

    public bool isInterstitialPlacementCapped(string placementName)
    {
        return false;
    }

    // The interstitial is shown and closed at once.
    public void showInterstitial(string placementName)
    {
        if (!AdsAvailable)
        {
            return;
        }
        SupersonicEvents.RaiseInterstitialClose();
    }
}

// The placement rewarded; the game reads nothing from it.
public class SupersonicPlacement
{
}

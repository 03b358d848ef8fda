// Stand-in for the Supersonic ads SDK's SupersonicEvents: the static events the SDK raises about its ads.
using System;

public static class SupersonicEvents
{
    public static event Action<SupersonicPlacement> onRewardedVideoAdRewardedEvent;
    public static event Action onInterstitialCloseEvent;

    internal static void RaiseRewardedVideoAdRewarded(SupersonicPlacement placement)
    {
        if (onRewardedVideoAdRewardedEvent != null)
        {
            onRewardedVideoAdRewardedEvent(placement);
        }
    }

    internal static void RaiseInterstitialClose()
    {
        if (onInterstitialCloseEvent != null)
        {
            onInterstitialCloseEvent();
        }
    }
}

// Stand-in for the ConsoliAds ads plug-in: no ad is shown here, each call is logged. The slot
// numbers are the ones the scripts pass, by name or as plain numbers. A rewarded video is ready a
// second after it is asked for, as a network load would be, and raises onRewardedVideoLoaded
// then; showing a ready one raises onRewardedVideoCompleted.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ConsoliDLL
{
}

public static class BannerStatus
{
    public const int KAdMobAppHomeBanner = 0;
}

public static class InterstitialStatus
{
    public const int KAdInterBackButton = 4;
}

public static class RewardedStatus
{
    public const int KAdRewardedAlways = 5;
}

public class ConsoliAds
{
    const float LoadSeconds = 1;

    public static ConsoliAds Instance { get; private set; } = new ConsoliAds ();

    public static event Action onRewardedVideoLoaded;
    public static event Action onRewardedVideoCompleted;

    readonly HashSet<int> readySlots = new HashSet<int> ();

    static ConsoliAds ()
    {
        Engine.Resetting += () => Instance = new ConsoliAds ();
    }

    public void ShowBanner (int slot)
    {
        Debug.Log ("ConsoliAds: banner " + slot + " (no ad shown)");
    }

    public void HideBanner ()
    {
        Debug.Log ("ConsoliAds: banner hidden");
    }

    public void ShowInterstitial (int slot)
    {
        Debug.Log ("ConsoliAds: interstitial " + slot + " (no ad shown)");
    }

    public void LoadRewarded (int slot)
    {
        Debug.Log ("ConsoliAds: load rewarded video " + slot);
        Engine.After (LoadSeconds, () =>
        {
            readySlots.Add (slot);
            Debug.Log ("ConsoliAds: rewarded video " + slot + " loaded");
            if (onRewardedVideoLoaded != null)
                onRewardedVideoLoaded ();
        });
    }

    public void ShowRewardedVideo (int slot)
    {
        if (!readySlots.Remove (slot))
        {
            Debug.Log ("ConsoliAds: no rewarded video ready in " + slot);
            return;
        }
        Debug.Log ("ConsoliAds: rewarded video " + slot + " played (no ad shown)");
        if (onRewardedVideoCompleted != null)
            onRewardedVideoCompleted ();
    }
}

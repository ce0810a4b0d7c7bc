// Stand-in for the ConsoliAds ads plug-in: no ad is shown here, each call is logged. The slot
// numbers are the ones the scripts pass, by name or as plain numbers.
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
    public static ConsoliAds Instance { get; private set; } = new ConsoliAds ();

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
    }

    public void ShowRewardedVideo (int slot)
    {
        Debug.Log ("ConsoliAds: rewarded video " + slot + " (no ad shown)");
    }
}

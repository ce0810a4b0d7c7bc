using UnityEngine;
using Xunit;

public class StoreTests : Scene
{
    Store store;
    GameObject rewardedVideo;

    public StoreTests ()
    {
        PlayerPrefs.SetString ("Cash", "1000");
        Make ("MainMenu");
        Make ("Back");
        var cashBar = Labelled ("CashBar", "");
        rewardedVideo = Picture ("RewardedVideo", "2D/Store/RewardedVideo2");
        store = Make ("Store").AddComponent<Store> ();
        store.cloudsClose = Make ("CloudsClose");
        store.cloudsClose.SetActive (false);
        store.unlockAll = Picture ("UnlockAll", "2D/Store/UnlockAll1");
        Engine.Frame ();
    }

    [Fact]
    public void ALoadedVideoPaysAHundredCash ()
    {
        store.OnRewardedVideo ();
        Assert.Equal ("1000", PlayerPrefs.GetString ("Cash"));

        Engine.Run (1);
        Assert.Equal ("RewardedVideo1", Sprite (rewardedVideo));
        store.OnRewardedVideo ();
        Assert.Equal ("1100", PlayerPrefs.GetString ("Cash"));
        Assert.Equal ("RewardedVideo2", Sprite (rewardedVideo));
    }
}

/*
 * Tests the store screen. The constructor builds it with 1000 cash and scene 5 loaded, adds the
 * cash bar, the rewarded video picture, the hidden clouds and the UnlockAll picture, and runs one
 * frame. The tests cover the rewarded video, which pays only once loaded, and the cash packs and
 * unlock-all purchase, credited only after PayForTest. They also cover the scenes that the main
 * menu and back buttons load.
 */
using UnityEngine;
using Xunit;

public class StoreTests : Scene
{
    Store store;
    GameObject rewardedVideo;

    public StoreTests ()
    {
        PlayerPrefs.SetString ("Cash", "1000");
        Application.LoadLevel (5);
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
        // Pressed before a video has loaded, it pays nothing.
        Assert.Equal ("1000", PlayerPrefs.GetString ("Cash"));

        Engine.Run (1);
        // After a second the button shows its loaded sprite, RewardedVideo1; a press then pays 100
        // and returns the button to RewardedVideo2.
        Assert.Equal ("RewardedVideo1", Sprite (rewardedVideo));
        store.OnRewardedVideo ();
        Assert.Equal ("1100", PlayerPrefs.GetString ("Cash"));
        Assert.Equal ("RewardedVideo2", Sprite (rewardedVideo));
    }

    [Fact]
    public void ThePacksAreCreditedOnlyWhilePaidAndUnlockAllTurnsOnceOwned ()
    {
        store.OnThousandBucks ("thousandbucks");
        Engine.Frame ();
        Assert.Equal ("1000", Text (GameObject.Find ("CashBar")));

        IAPPlugin.PayForTest (true);
        store.OnThousandBucks ("thousandbucks");
        store.OnTwentyFiveHundredBucks ("twentyfivehundredbucks");
        store.OnSixThousandBucks ("sixthousandbucks");
        Engine.Frame ();
        // 1000 + 1000 + 2500 + 6000 = 10500, since the unpaid first press added nothing.
        Assert.Equal ("10500", Text (GameObject.Find ("CashBar")));
        Assert.Equal ("UnlockAll1", Sprite (store.unlockAll));
        store.OnUnlockAll ("unlockall");
        Engine.Frame ();
        Assert.Equal (10, PlayerPrefs.GetInt ("UnlockedLevel"));
        Assert.Equal ("UnlockAll2", Sprite (store.unlockAll));
        PlayerPrefs.SetInt ("UnlockedLevel", 3);
        // Once owned, a second unlock does not reset UnlockedLevel, which stays at the 3 set by
        // hand.
        store.OnUnlockAll ("unlockall");
        Assert.Equal (3, PlayerPrefs.GetInt ("UnlockedLevel"));
    }

    [Fact]
    public void MainMenuClosesTheCloudsThenLoadsTheMenu ()
    {
        store.OnMainMenu ();
        Assert.True (store.cloudsClose.activeSelf);
        // The clouds close first; after 1.4 seconds scene 5 is still loaded, and by 1.6 seconds
        // the menu scene 0 is.
        Engine.Run (1.4f);
        Assert.Equal (5, Application.loadedLevel);
        Engine.Run (0.2f);
        Assert.Equal (0, Application.loadedLevel);
    }

    [Fact]
    public void BackGoesToTheScreenBefore ()
    {
        store.OnBack ();
        // Back loads scene 4.
        Assert.Equal (4, Application.loadedLevel);
    }
}

/*
 * Tests the main menu. The constructor builds it before every test: 1000 cash, a canvas holding
 * the mascot picture and the link buttons, and a hidden exit dialog, reward panel and weekend
 * bonus, followed by one frame. Mascot reads the mascot's sprite name, so animation shows up as a
 * sprite change. The tests cover the mascot animation, the links and quit, the Escape dialog
 * pausing the mascot, purchases credited by product id only once paid, and a pushed weekend bonus.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MainMenuTests : Scene
{
    MainMenu menu;

    public MainMenuTests ()
    {
        PlayerPrefs.SetString ("Cash", "1000");
        var canvas = Make ("Canvas");
        menu = Make ("MainMenu").AddComponent<MainMenu> ();
        menu.canvas = canvas;
        menu.fruits1 = Make ("Fruits1", canvas);
        menu.fruits2 = Make ("Fruits2", canvas);
        menu.mainCharacter = Picture ("MainCharacter", "2D/MainMenu/Character01", canvas);
        menu.play = Make ("Play", canvas);
        menu.moreApps = Make ("MoreApps", canvas);
        menu.faceBook = Make ("FaceBook", canvas);
        menu.googlePlus = Make ("GooglePlus", canvas);
        menu.removeAds = Make ("RemoveAds", canvas);
        menu.exitDialog = Make ("ExitDialog", canvas);
        menu.dialogCharacter = Picture ("DialogCharacter", "2D/MainMenu/Character01", menu.exitDialog);
        menu.yes = Make ("Yes", menu.exitDialog);
        menu.no = Make ("No", menu.exitDialog);
        menu.rewardGUI = Make ("RewardGUI");
        menu.weekendBonus = Labelled ("WeekendBonus", "", canvas);
        menu.exitDialog.SetActive (false);
        menu.rewardGUI.SetActive (false);
        menu.weekendBonus.SetActive (false);
        Engine.Frame ();
    }

    string Mascot { get { return Sprite (menu.mainCharacter); } }

    [Fact]
    public void TheMenuAnimatesOpensItsLinksAndPlays ()
    {
        // The first frame has already kept the screen from sleeping.
        Assert.Equal (SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Engine.Run (0.35f);
        // After 0.35 seconds the mascot has moved from Character01 to Character05.
        Assert.Equal ("Character05", Mascot);

        menu.OnMoreApps ();
        menu.OnFacebook ();
        menu.OnGPlus ();
        // Each of the three links records one OpenURL with an https address.
        Assert.Equal (3, Engine.records.FindAll (r => r.StartsWith ("OpenURL https://")).Count);
        menu.OnYes ();
        Assert.Contains ("Quit", Engine.records);

        menu.OnPlay ();
        Assert.Equal (1, Application.loadedLevel);
        Engine.Frame ();
        // The frame after Play destroys the menu, so the Unity object tests false.
        Assert.False (menu);
    }

    [Fact]
    public void EscapeOpensTheExitDialogAndStopsTheMascotUntilNo ()
    {
        Engine.Run (0.2f);
        // Escape is held for exactly one frame, which counts as a single press.
        Engine.Hold (KeyCode.Escape);
        Engine.Frame ();
        Engine.Release (KeyCode.Escape);
        Assert.True (menu.exitDialog.activeSelf);
        Engine.Run (0.2f);
        string stopped = Mascot;
        Engine.Run (0.5f);
        // While the dialog is open the mascot stays on the sprite it stopped at, and the dialog's
        // own character animates away from Character01.
        Assert.Equal (stopped, Mascot);
        Assert.NotEqual ("Character01", Sprite (menu.dialogCharacter));

        menu.OnNo ();
        Assert.False (menu.exitDialog.activeSelf);
        Engine.Run (0.5f);
        // No closes the dialog, and the mascot animates again.
        Assert.NotEqual (stopped, Mascot);
    }

    [Fact]
    public void TheStoreAnswersUnpaidSoNothingIsCredited ()
    {
        menu.OnRemoveAds ("removeads");
        menu.OnRestore ();
        Engine.Frame ();
        // Without PayForTest the purchase is not paid, so Ads stays 0 and the RemoveAds button
        // stays up.
        Assert.Equal (0, PlayerPrefs.GetInt ("Ads"));
        Assert.True (menu.removeAds.activeSelf);
    }

    [Theory]
    [InlineData ("removeads", "1000", 1, 0, 0)]
    [InlineData ("thousandbucks", "2000", 0, 0, 0)]
    [InlineData ("twentyfivehundredbucks", "3500", 1, 0, 0)]
    [InlineData ("sixthousandbucks", "7000", 1, 0, 0)]
    [InlineData ("unlockall", "1000", 1, 5, 10)]
    [InlineData ("unknown", "1000", 0, 0, 0)]
    public void APaidPurchaseIsCreditedByItsProductId (string product, string cash, int ads, int trucks, int levels)
    {
        // Marks purchases as paid, so the product id alone decides what is credited.
        IAPPlugin.PayForTest (true);
        menu.OnRemoveAds (product);
        Engine.Frame ();
        // From 1000 cash, thousandbucks adds 1000, twentyfivehundredbucks 2500 and
        // sixthousandbucks 6000. Unlockall sets Ads, 5 trucks and 10 levels, and an unknown id
        // changes nothing.
        Assert.Equal (cash, PlayerPrefs.GetString ("Cash"));
        Assert.Equal (ads, PlayerPrefs.GetInt ("Ads"));
        Assert.Equal (trucks, PlayerPrefs.GetInt ("UnlockedTruck"));
        Assert.Equal (levels, PlayerPrefs.GetInt ("UnlockedLevel"));
        // The RemoveAds button hides exactly when Ads is set.
        Assert.Equal (ads == 0, menu.removeAds.activeSelf);
    }

    [Fact]
    public void AWeekendBonusPushedWhileAwayReachesTheCash ()
    {
        var bonus = new Dictionary<string, object> { { "bonusvalue", 500 } };
        // Received with true, the bonus is not shown; only the call with false opens the panel.
        PushNotifications.Receive ("Weekend bonus", bonus, true);
        Assert.False (menu.weekendBonus.activeSelf);

        PushNotifications.Receive ("Weekend bonus", bonus, false);
        Assert.True (menu.weekendBonus.activeSelf);
        Assert.Equal ("500", Text (menu.weekendBonus));
        // Collecting adds the 500 to the 1000 cash and hides the panel.
        menu.OnCollect ();
        Assert.Equal ("1500", PlayerPrefs.GetString ("Cash"));
        Assert.False (menu.weekendBonus.activeSelf);
    }
}

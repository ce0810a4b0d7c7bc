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

    [Fact]
    public void AWeekendBonusPushedWhileAwayReachesTheCash ()
    {
        var bonus = new Dictionary<string, object> { { "bonusvalue", 500 } };
        PushNotifications.Receive ("Weekend bonus", bonus, true);
        Assert.False (menu.weekendBonus.activeSelf);

        PushNotifications.Receive ("Weekend bonus", bonus, false);
        Assert.True (menu.weekendBonus.activeSelf);
        Assert.Equal ("500", Text (menu.weekendBonus));
        menu.OnCollect ();
        Assert.Equal ("1500", PlayerPrefs.GetString ("Cash"));
        Assert.False (menu.weekendBonus.activeSelf);
    }
}

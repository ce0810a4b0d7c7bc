/*
 * Tests the truck selection screen. The constructor builds it with 20000 cash, level 4 unlocked
 * and scene 4 loaded. It adds a Truck object whose children are Lock, Recommended and Unlock, five
 * truck models, a details picture, the arrows, a hidden dialog and the FullUpgrade picture, then
 * runs one frame. Label reports whether one of the Truck's children is active. The tests page
 * through trucks with the arrows, buy a locked truck with cash, and check when unlock is offered.
 * They also check the scenes the buttons load and the paid full upgrade.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TruckSelectionTests : Scene
{
    TruckSelection screen;
    GameObject truck;

    public TruckSelectionTests ()
    {
        PlayerPrefs.SetString ("Cash", "20000");
        PlayerPrefs.SetInt ("UnlockedLevel", 4);
        Application.LoadLevel (4);
        Make ("Select");
        Make ("Back");
        Make ("Main Camera", null, typeof (Animation), typeof (AudioSource));
        Labelled ("CashBar", "");
        truck = Make ("Truck");
        Labelled ("Lock", "", truck);
        Make ("Recommended", truck, typeof (Text));
        Make ("Unlock", truck);
        screen = Make ("TruckSelection").AddComponent<TruckSelection> ();
        screen.trucks = new GameObject[5];
        for (int i = 0; i < 5; i++)
            screen.trucks[i] = Make ("Truck" + (i + 1) + " model");
        screen.truckDetails = Picture ("Details", "2D/TruckSelection/Truck1").GetComponent<Image> ();
        screen.leftArrow = Make ("LeftArrow");
        screen.rightArrow = Make ("RightArrow");
        screen.carHorn = new AudioClip { name = "carHorn" };
        screen.dialog = Make ("Dialog");
        Make ("Message", screen.dialog, typeof (Text));
        Make ("NotNow", screen.dialog);
        Make ("Ok", screen.dialog);
        screen.dialog.SetActive (false);
        screen.fullUpgrade = Picture ("FullUpgrade", "FullUpgrade1");
        Engine.Frame ();
    }

    bool Label (int child) { return truck.transform.GetChild (child).gameObject.activeSelf; }

    [Fact]
    public void TheArrowsShowEachTruckAndCashBuysALockedOne ()
    {
        // The first frame sets UnlockedTruck and Truck to 1 and truckStorage to 2 for the first
        // truck.
        Assert.Equal (1, PlayerPrefs.GetInt ("UnlockedTruck"));
        Assert.Equal (1, PlayerPrefs.GetInt ("Truck"));
        Assert.Equal (2, TruckSelection.truckStorage);
        // On the first truck the left arrow is hidden and Recommended, child 1, is shown.
        Assert.False (screen.leftArrow.activeSelf);
        Assert.True (Label (1));

        screen.OnRightArrow ();
        // The arrow plays TSCamera1 on the camera and swaps the model and details sprite, but
        // Truck stays 1 while truck 2 is locked.
        Assert.Contains ("Play TSCamera1 on Main Camera", Engine.records);
        Assert.False (screen.trucks[0].activeSelf);
        Assert.True (screen.trucks[1].activeSelf);
        Assert.Equal ("Truck2", screen.truckDetails.sprite.name);
        Assert.Equal (1, PlayerPrefs.GetInt ("Truck"));
        // After 1.1 seconds Lock and Unlock show, Recommended hides, and Lock's text names level
        // 4.
        Engine.Run (1.1f);
        Assert.True (Label (0) && Label (2));
        Assert.False (Label (1));
        Assert.Equal ("Unlock On Level 4", Text (truck.transform.GetChild (0).gameObject));

        screen.onUnlock ();
        // Truck 2 costs 15000, and with 20000 cash the dialog asks to pay.
        Assert.Equal ("You have to pay 15000 cash to\nunlock this truck.", Text (screen.dialog));
        screen.onOk ();
        Assert.False (screen.dialog.activeSelf);
        Assert.Equal (2, PlayerPrefs.GetInt ("UnlockedTruck"));
        Assert.Equal (2, PlayerPrefs.GetInt ("Truck"));
        // OK pays 20000 - 15000 = 5000, and truck 2 becomes both unlocked and selected.
        Assert.Equal ("5000", PlayerPrefs.GetString ("Cash"));

        screen.OnLeftArrow ();
        Assert.True (screen.trucks[0].activeSelf);
        Assert.Equal (1, PlayerPrefs.GetInt ("Truck"));
        // Back on truck 1, truckDamage is 6.
        Assert.Equal (6, TruckSelection.truckDamage);
    }

    [Fact]
    public void OnlyTheNextLockedTruckOffersUnlock ()
    {
        // With level 7 unlocked, two presses reach truck 3, which shows Lock but no Unlock because
        // truck 2 is not yet bought.
        PlayerPrefs.SetInt ("UnlockedLevel", 7);
        screen.OnRightArrow ();
        screen.OnRightArrow ();
        Engine.Run (1.1f);
        Assert.True (Label (0));
        Assert.False (Label (2));
    }

    [Fact]
    public void WithoutEnoughCashATruckStaysLocked ()
    {
        // Only the bar's shown text is set to 1000; PlayerPrefs still holds 20000, yet the dialog
        // reports too little cash.
        GameObject.Find ("CashBar").transform.GetChild (0).GetComponent<Text> ().text = "1000";
        screen.OnRightArrow ();
        screen.onUnlock ();
        Assert.Equal ("You don't have 15000 cash to\nunlock this truck.", Text (screen.dialog));
        // Child 2 of the dialog, Ok, is hidden, and pressing it changes nothing.
        Assert.False (screen.dialog.transform.GetChild (2).gameObject.activeSelf);
        screen.onOk ();
        Assert.Equal (1, PlayerPrefs.GetInt ("UnlockedTruck"));
        Assert.Equal ("20000", PlayerPrefs.GetString ("Cash"));
        screen.onUnlock ();
        screen.onNotNow ();
        Assert.False (screen.dialog.activeSelf);
    }

    [Fact]
    public void TheButtonsLeaveAndTheHornSounds ()
    {
        screen.PlayTruckSound ();
        Assert.Contains ("PlayOneShot carHorn on Main Camera", Engine.records);
        screen.OnSelect ();
        // Select loads scene 7, Back loads scene 4, and the cash bar loads the scene named Store.
        Assert.Equal (7, Application.loadedLevel);
        screen.OnBack ();
        Assert.Equal (4, Application.loadedLevel);
        screen.OnCashBar ();
        Assert.Equal ("Store", Application.loadedLevelName);
    }

    [Fact]
    public void TheFullUpgradeIsBoughtOnlyWhilePaidAndThenTurns ()
    {
        screen.OnFullUpgrade ("unlockall");
        Engine.Frame ();
        // Unpaid, the picture keeps FullUpgrade1.
        Assert.Equal ("FullUpgrade1", Sprite (screen.fullUpgrade));

        IAPPlugin.PayForTest (true);
        screen.OnFullUpgrade ("unlockall");
        Engine.Frame ();
        // Paid, unlockall opens all five trucks and the picture turns to FullUpgrade2.
        Assert.Equal (5, PlayerPrefs.GetInt ("UnlockedTruck"));
        Assert.Equal ("FullUpgrade2", Sprite (screen.fullUpgrade));
    }
}

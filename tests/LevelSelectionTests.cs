/*
 * Exercises the level selection screen. Load stores the unlocked level and cash in PlayerPrefs and
 * loads scene 3. It then builds the named buttons, ten level pictures each with a Lock child, and
 * the two dialogs the screen looks up, and runs one frame. Locked reads whether a level's Lock
 * child is active, and Shown whether its Image is enabled. The tests cover unlocking up to the
 * stored level, selection by sprite name, paging with the arrows, paying to unlock the next level,
 * and the scene each button loads.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectionTests : Scene
{
    LevelSelection screen;
    /// <summary>
    /// Eleven slots so that levels are indexed 1 to 10 by their own number; slot 0 stays empty.
    /// </summary>
    GameObject[] levels = new GameObject[11];

    void Load (int unlockedLevel, string cash)
    {
        PlayerPrefs.SetInt ("UnlockedLevel", unlockedLevel);
        PlayerPrefs.SetString ("Cash", cash);
        Application.LoadLevel (3);
        foreach (var name in new[] { "Wonderful", "Ok", "Select", "Back", "RightArrow", "LeftArrow" })
            Make (name);
        Labelled ("CashBar", "");
        for (int i = 1; i <= 10; i++)
        {
            // Each level starts on its _1 sprite, and the selected level is shown with _2.
            levels[i] = Picture (i.ToString (), "2D/LevelSelection/Level" + i + "_1");
            levels[i].AddComponent<Button> ();
            Picture ("Lock", "", levels[i]);
        }
        screen = Make ("LevelSelection").AddComponent<LevelSelection> ();
        screen.lockedDialog = Make ("Locked");
        screen.unlockedDialog = Picture ("Unlocked", "2D/LevelSelection/Unlocked");
        Make ("Title", screen.unlockedDialog);
        Make ("Text", screen.unlockedDialog);
        Make ("Truck", screen.unlockedDialog);
        Labelled ("Price", "2000", screen.unlockedDialog);
        screen.particles = Make ("Particles");
        screen.lockedDialog.SetActive (false);
        screen.unlockedDialog.SetActive (false);
        Engine.Frame ();
    }

    bool Locked (int level) { return levels[level].transform.GetChild (0).gameObject.activeSelf; }

    bool Shown (int level) { return levels[level].GetComponent<Image> ().enabled; }

    [Fact]
    public void TheScreenUnlocksUpToTheUnlockedLevelAndSelectsIt ()
    {
        Load (2, "5000");
        // With an unlocked level above zero, Wonderful is gone after the first frame; loaded with
        // zero, as in the arrows test, it stays.
        Assert.False (GameObject.Find ("Wonderful"));
        Assert.Equal ("5000", Text (GameObject.Find ("CashBar")));
        Assert.False (Locked (1) || Locked (2));
        Assert.True (Locked (3));
        Assert.Equal (2, PlayerPrefs.GetInt ("LevelID"));
        // The unlocked level is selected on load and stored as LevelID.
        Assert.Equal ("Level2_2", Sprite (levels[2]));

        screen.SelectLevel (levels[1].GetComponent<Button> ());
        Assert.Equal (1, PlayerPrefs.GetInt ("LevelID"));
        Assert.Equal ("Level1_2", Sprite (levels[1]));
        Assert.Equal ("Level2_1", Sprite (levels[2]));
        // Level 3 is locked, so selecting it keeps LevelID at 1 and leaves its sprite on _1.
        screen.SelectLevel (levels[3].GetComponent<Button> ());
        Assert.Equal (1, PlayerPrefs.GetInt ("LevelID"));
        Assert.Equal ("Level3_1", Sprite (levels[3]));

        screen.OnSelect ();
        // Select loads scene 5 here, while the last test, loaded with level 0, sees scene 4.
        Assert.Equal (5, Application.loadedLevel);
    }

    [Fact]
    public void TheArrowsPageThroughFourGroupsAndWrap ()
    {
        Load (0, "0");
        Assert.True (GameObject.Find ("Wonderful"));
        // The groups are levels 1 to 3, 4 to 6, 7 to 9 and 10 alone, so three right presses reach
        // 10 and a fourth wraps back to 1.
        screen.OnRightArrow ();
        Assert.False (Shown (1) || Shown (3));
        Assert.True (Shown (4) && Shown (6));
        screen.OnRightArrow ();
        screen.OnRightArrow ();
        Assert.True (Shown (10));
        Assert.False (Shown (7) || Shown (9));
        screen.OnRightArrow ();
        Assert.True (Shown (1) && Shown (3));
        Assert.False (Shown (10));
        // Left from the first group wraps back to the group holding level 10.
        screen.OnLeftArrow ();
        Assert.True (Shown (10));
        Assert.False (Shown (1));
        screen.OnLeftArrow ();
        Assert.True (Shown (7) && Shown (9));
        Assert.False (Shown (10));
    }

    [Fact]
    public void UnlockingPaysTheDialogsPriceAndRaisesTheLevelASecondLater ()
    {
        Load (2, "5000");
        // Starts at 1 so that the unlock's raise to 2 can be seen.
        PlayerPrefs.SetInt ("UnlockedTruck", 1);
        screen.unlockedDialog.SetActive (true);
        // With the unlocked dialog open, Store leaves scene 3 loaded; in the last test, with the
        // dialog closed, Store loads scene 4.
        screen.OnStore ();
        Assert.Equal (3, Application.loadedLevel);

        // Unlocking takes the 2000 from the dialog's Price label off the 5000 cash and switches
        // the dialog to its Congrats sprite, but the level is not raised yet.
        screen.OnUnlock ();
        Assert.Equal ("3000", PlayerPrefs.GetString ("Cash"));
        Assert.Equal ("3000", Text (GameObject.Find ("CashBar")));
        Assert.Equal (2, PlayerPrefs.GetInt ("UnlockedTruck"));
        Assert.Equal ("Congrats", Sprite (screen.unlockedDialog));
        Assert.Equal (2, PlayerPrefs.GetInt ("UnlockedLevel"));

        // One second later the level rises to 3 and is selected and unlocked, and the dialog
        // closes with its Unlocked sprite back.
        Engine.Run (1);
        Assert.Equal (3, PlayerPrefs.GetInt ("UnlockedLevel"));
        Assert.Equal (3, PlayerPrefs.GetInt ("LevelID"));
        Assert.False (Locked (3));
        Assert.Equal ("Level3_2", Sprite (levels[3]));
        Assert.False (screen.unlockedDialog.activeSelf);
        Assert.Equal ("Unlocked", Sprite (screen.unlockedDialog));
        // Child 2 is the dialog's Truck object.
        Assert.True (screen.unlockedDialog.transform.GetChild (2).gameObject.activeSelf);
    }

    [Fact]
    public void TheDialogsCloseAndTheButtonsLeave ()
    {
        Load (0, "500");
        screen.lockedDialog.SetActive (true);
        screen.OnOK (screen.lockedDialog);
        Assert.False (screen.lockedDialog.activeSelf);
        screen.unlockedDialog.SetActive (true);
        screen.OnNotNow (screen.unlockedDialog);
        Assert.False (screen.unlockedDialog.activeSelf);

        screen.OnSelect ();
        Assert.Equal (4, Application.loadedLevel);
        screen.OnBack ();
        Assert.Equal (3, Application.loadedLevel);
        screen.OnStore ();
        Assert.Equal (4, Application.loadedLevel);
        // OK with no dialog argument loads scene 5.
        screen.OnOK ();
        Assert.Equal (5, Application.loadedLevel);
    }
}

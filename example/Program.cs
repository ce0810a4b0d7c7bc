// The start: does the engine's part for the game's first screen. It builds the main menu's
// objects as the engine would load them from the scene, adds MainMenu, runs about a second of
// frames, holds Escape for a frame, clicks No and runs a few frames, then clicks Play, and
// prints what the menu did.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static GameObject Make (string name, GameObject parent = null)
    {
        var made = new GameObject (name, typeof (RectTransform), typeof (Image));
        if (parent != null)
            made.transform.parent = parent.transform;
        return made;
    }

    static void Main ()
    {
        var canvas = Make ("Canvas");
        var menu = new GameObject ("MainMenu").AddComponent<MainMenu> ();
        menu.canvas = canvas;
        menu.fruits1 = Make ("Fruits1", canvas);
        menu.fruits2 = Make ("Fruits2", canvas);
        menu.mainCharacter = Make ("MainCharacter", canvas);
        menu.play = Make ("Play", canvas);
        menu.moreApps = Make ("MoreApps", canvas);
        menu.faceBook = Make ("FaceBook", canvas);
        menu.googlePlus = Make ("GooglePlus", canvas);
        menu.removeAds = Make ("RemoveAds", canvas);
        menu.cloudsOpen = Make ("CloudsOpen", canvas);
        menu.cloudsClose = Make ("CloudsClose", canvas);
        menu.exitDialog = Make ("ExitDialog", canvas);
        menu.dialogCharacter = Make ("DialogCharacter", menu.exitDialog);
        menu.yes = Make ("Yes", menu.exitDialog);
        menu.no = Make ("No", menu.exitDialog);
        menu.rewardGUI = Make ("RewardGUI");
        menu.weekendBonus = Make ("WeekendBonus", canvas);
        new GameObject ("Amount", typeof (Text)).transform.parent = menu.weekendBonus.transform;
        menu.mainCharacter.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/MainMenu/Character01");
        menu.dialogCharacter.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/MainMenu/Character01");
        menu.exitDialog.SetActive (false);
        menu.rewardGUI.SetActive (false);
        menu.weekendBonus.SetActive (false);

        Engine.Run (1);
        Show ("after a second", menu);

        Engine.Hold (KeyCode.Escape);
        Engine.Frame ();
        Engine.Release (KeyCode.Escape);
        Show ("after Escape", menu);

        menu.OnNo ();
        Engine.Run (0.3f);
        Show ("after No", menu);

        menu.OnPlay ();
        Show ("after Play", menu);
        Engine.Frame ();
    }

    static void Show (string step, MainMenu menu)
    {
        Console.WriteLine (step + ": mascot " + menu.mainCharacter.GetComponent<Image> ().sprite.name
            + ", exit dialog " + (menu.exitDialog.activeSelf ? "open" : "closed")
            + ", loaded level " + Application.loadedLevel);
    }
}

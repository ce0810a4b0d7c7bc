/*
 * Tests the gameplay screen's flow from the intro to the end of the level. It covers the
 * farm-route intro and Skip, tasks shown one at a time, and tapping produce into the item bar and
 * the truck's cargo. It also covers the instruction or storage dialog before the drive, and the
 * pause, home, restart and store buttons. Each test builds a Gameplay, advances Engine by frames
 * or seconds, calls the controls' handlers, and checks shown objects, texts, sprites, PlayerPrefs
 * and Engine.records. Static counters such as CollectItem.pumpkinCash and
 * TruckSelection.truckStorage are read directly.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : Scene
{
    [Fact]
    public void TheIntroDrivesTheFarmRouteThenStartsTheObjectives ()
    {
        // Truck choice 4 uses the second farm truck, whose body part 4 takes material Truck4. The
        // saved cash of 750 shows on the first frame.
        var game = new Gameplay (truck: 4, cash: "750");
        Engine.Frame ();
        Assert.False (game.farmTrucks[0].activeSelf);
        Assert.Equal ("Truck4", game.farmTrucks[1].transform.GetChild (0).GetChild (4).GetComponent<MeshRenderer> ().material.name);
        Assert.Equal ("750", Text (game.cashBar));

        // After two seconds the intro plays on the farm camera with the objectives still off. One
        // more second ends it, turns them on and hides Skip and the truck's Intro child.
        Engine.Run (2);
        Assert.True (game.farmCamera.activeSelf);
        Assert.Contains ("Play FarmTruck2 on Intro", Engine.records);
        Assert.False (game.objectives.enabled);
        Engine.Run (1);
        Assert.True (game.objectives.enabled);
        Assert.False (game.skip.activeSelf);
        Assert.False (game.farmTrucks[1].transform.GetChild (1).gameObject.activeSelf);
    }

    [Fact]
    public void SkipStartsTheObjectivesAtOnce ()
    {
        var game = new Gameplay ();
        Engine.Frame ();
        game.controls.OnSkip ();
        Assert.True (game.objectives.enabled);
        Assert.True (game.farmCamera.activeSelf);
        Assert.False (game.skip.activeSelf);
    }

    [Fact]
    public void TheTasksComeOneAtATimeThenTheLevelIsComplete ()
    {
        var game = new Gameplay ();
        game.StartCollecting ();
        var text = game.objectiveDialog.transform.GetChild (1).GetComponent<Text> ();
        // Only the pumpkin task is shown at first, with its text at font size 26 and the Pumpkin
        // icon on dialog child 4.
        Assert.True (game.pumpkinTask.activeSelf);
        Assert.False (game.drive.activeSelf);
        Assert.Equal ("COLLECT PUMPKIN FROM FARM.", text.text);
        Assert.Equal (26, text.fontSize);
        Assert.Contains ("Play Pumpkin on FarmCamera", Engine.records);
        Assert.Equal ("Pumpkin", Sprite (game.objectiveDialog.transform.GetChild (4).gameObject));

        // Hiding a task brings the next one on the following frame. When the drive is hidden too,
        // two frames later the level completes and level 7 loads.
        game.pumpkinTask.SetActive (false);
        Engine.Frame ();
        Assert.True (game.drive.activeSelf);
        Assert.Equal ("DRIVE TRUCK TO DELIVERY POINT.", text.text);
        game.drive.SetActive (false);
        Engine.Frame ();
        Engine.Frame ();
        Assert.Equal ("LevelComplete", PlayerPrefs.GetString ("GameOver"));
        Assert.Equal (7, Application.loadedLevel);
    }

    [Fact]
    public void TappingProduceCountsItAndTheLastOneLoadsItsBox ()
    {
        var game = new Gameplay ();
        game.StartCollecting ();
        Assert.True (game.objectiveDialog.activeSelf == false && game.itemBar.activeSelf);
        Assert.Equal ("0 / 10", Text (game.itemBar));
        Assert.Equal ("PumpkinBar", Sprite (game.itemBar));

        // After one tap the count reads 1 / 10 and a pumpkin is worth 100. The pumpkin and the
        // finger hide, and the stars and sparkles start. The stars' animation end hides their
        // image again.
        game.Tap (1);
        Assert.Equal ("1 / 10", Text (game.itemBar));
        Assert.Equal (100, CollectItem.pumpkinCash);
        Assert.False (game.pumpkins[0].activeSelf);
        Assert.False (game.finger.activeSelf);
        Assert.True (game.stars.GetComponent<Image> ().enabled);
        Assert.Contains ("SetTrigger Start on Stars", Engine.records);
        Assert.Contains ("SetTrigger Start on WhiteSparkles", Engine.records);
        game.stars.SendMessage ("OnAnimationEnd");
        Assert.False (game.stars.GetComponent<Image> ().enabled);
        Assert.True (game.pumpkinTask.activeSelf);

        // Tap resends to the already hidden pumpkin 0, yet the count reads 10 / 10, so the repeat
        // is not counted.
        game.Tap (10);
        Assert.Equal ("10 / 10", Text (game.itemBar));
        // The sparkles' end removes them, and the stars' end after the tenth pumpkin closes the
        // task. truckStorage and collectedItems then read 1, and Truck1's first hidden box (cargo
        // child 4) is shown.
        GameObject.Find ("WhiteSparkles").SendMessage ("OnAnimationEnd");
        Assert.False (GameObject.Find ("WhiteSparkles"));
        game.stars.SendMessage ("OnAnimationEnd");
        Assert.False (game.pumpkinTask.activeSelf);
        Assert.False (game.itemBar.activeSelf);
        Assert.Equal (1, TruckSelection.truckStorage);
        Assert.Equal (1, CollectItem.collectedItems);
        Assert.True (game.targets[0].transform.GetChild (8).GetChild (4).gameObject.activeSelf);
    }

    [Fact]
    public void OnTheRoadTheInstructionLeadsToTheDriveWithTheFingerHintOnLevelZero ()
    {
        var game = new Gameplay ();
        game.StartCollecting ();
        // On level 0 the finger hint shows, and half a second later it shows the Finger2 sprite.
        Assert.True (game.finger.activeSelf);
        Engine.Run (0.5f);
        Assert.Equal ("Finger2", Sprite (game.finger));
        game.Tap (10);
        game.stars.SendMessage ("OnAnimationEnd");
        Engine.Frame ();
        Engine.Frame ();
        // With all produce collected, the instruction shows rather than the storage dialog.
        Assert.True (game.instruction.activeSelf);
        Assert.False (game.storageDialog.activeSelf);

        // Continue hides the instruction and the farm scene, then shows Truck1 with the Truck1
        // material on its cargo and all four drive buttons. Engine records the car door sound.
        game.controls.OnContinue ();
        Assert.False (game.instruction.activeSelf || game.farmCamera.activeSelf || game.farmTrucks[0].activeSelf);
        Assert.Same (game.targets[0], game.Truck);
        Assert.True (game.Truck.activeSelf && game.vehicleCamera.activeSelf);
        Assert.Equal ("Truck1", game.Truck.transform.GetChild (8).GetComponent<MeshRenderer> ().material.name);
        Assert.True (game.controls.race.activeSelf && game.controls.brake.activeSelf && game.controls.steering.activeSelf && game.controls.camera.activeSelf);
        Assert.Contains ("PlayOneShot carDoor on VehicleCamera", Engine.records);
        Assert.True (game.vehicleCamera.transform.GetChild (0).gameObject.activeSelf);
    }

    [Fact]
    public void LeavingWithProduceUncollectedAsksAboutStorageFirst ()
    {
        var game = new Gameplay ();
        game.StartCollecting ();
        // Hiding the task with produce left shows the storage dialog instead of the instruction,
        // and OK goes straight to the drive.
        game.pumpkinTask.SetActive (false);
        Engine.Frame ();
        Engine.Frame ();
        Assert.True (game.storageDialog.activeSelf);
        Assert.False (game.instruction.activeSelf);
        game.controls.OnOk ();
        Assert.False (game.storageDialog.activeSelf);
        Assert.True (game.vehicleCamera.activeSelf);
    }

    [Fact]
    public void WithNoStorageLeftStartShowsNoItemBar ()
    {
        var game = new Gameplay ();
        game.StartCollecting ();
        // With truckStorage at 0, Start closes the dialog and leaves the item bar hidden, but it
        // still sets GameControls.onStart.
        game.itemBar.SetActive (false);
        TruckSelection.truckStorage = 0;
        game.objectiveDialog.SetActive (true);
        game.controls.OnStart ();
        Assert.False (game.objectiveDialog.activeSelf);
        Assert.False (game.itemBar.activeSelf);
        Assert.True (GameControls.onStart);
    }

    [Fact]
    public void PauseStopsTimeAndHidesTheDriveControlsUntilResume ()
    {
        var game = new Gameplay ();
        game.StartCollecting ();
        game.controls.OnContinue ();
        Engine.Run (1);
        // Pause sets the time scale to 0, so two seconds of Engine time leave the timer text
        // unchanged. After Resume it changes again within a second.
        game.controls.OnPause ();
        Assert.Equal (0, Time.timeScale);
        Assert.True (game.pauseMenu.activeSelf);
        Assert.False (game.controls.race.activeSelf || game.controls.brake.activeSelf || game.controls.steering.activeSelf);
        string time = Text (game.timeBar);
        Engine.Run (2);
        Assert.Equal (time, Text (game.timeBar));

        game.controls.OnResume ();
        Assert.Equal (1, Time.timeScale);
        Assert.False (game.pauseMenu.activeSelf);
        Assert.True (game.controls.race.activeSelf && game.controls.brake.activeSelf && game.controls.steering.activeSelf);
        Engine.Run (1);
        Assert.NotEqual (time, Text (game.timeBar));
    }

    [Theory]
    [InlineData ("OnHome", 2)]
    [InlineData ("OnRestart", 6)]
    public void HomeAndRestartLoadTheirLevelWithTimeRunning (string button, int level)
    {
        var game = new Gameplay ();
        Engine.Frame ();
        game.controls.OnPause ();
        // The handler is called by name through reflection, so both buttons share one test. Either
        // one must leave the time scale at 1.
        typeof (GameControls).GetMethod (button).Invoke (game.controls, null);
        Assert.Equal (1, Time.timeScale);
        Assert.Equal (level, Application.loadedLevel);
    }

    [Fact]
    public void TheStoreFromThePauseMenuOpensWithTimeRunning ()
    {
        var game = new Gameplay ();
        Engine.Frame ();
        game.controls.OnPause ();
        // The store is checked by scene name rather than by index.
        game.controls.OnStore ();
        Assert.Equal (1, Time.timeScale);
        Assert.Equal ("Store", Application.loadedLevelName);
    }
}

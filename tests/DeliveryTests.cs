/*
 * Tests the delivery step of the gameplay screen. The truck's Pickup collider enters a drop-off,
 * and the order bar shows what was brought. A tap on the order bar and then on the cash collection
 * credits the saved cash. Each test builds a fresh Gameplay, steps it through Engine frame by
 * frame and reads results from PlayerPrefs, UI text and sprites and Engine.records. One test plays
 * a whole two-task level through to the game-over screen. A theory checks that refuel and repair
 * stops charge cash instead of paying it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DeliveryTests : Scene
{
    [Fact]
    public void ADeliveryShowsTheOrderAndCreditsItsCash ()
    {
        var game = new Gameplay (cash: "1000");
        game.StartCollecting ();
        game.Tap (3);
        // Hiding the pumpkin task after three taps ends collecting with produce left. The two
        // frames bring up the storage dialog, and OnOk closes it and starts the drive.
        game.pumpkinTask.SetActive (false);
        Engine.Frame ();
        Engine.Frame ();
        game.controls.OnOk ();

        // On arrival the truck is held kinematic and the drop-off hides itself.
        game.dropOff.SendMessage ("OnTriggerEnter", game.Pickup);
        Assert.Equal ("PumpkinOrder", Sprite (game.orderBar));
        Assert.True (game.Truck.GetComponent<Rigidbody> ().isKinematic);
        Assert.False (game.dropOff.activeSelf);

        game.controls.OnOrderBar ();
        // Three pumpkins were worth 300, so the saved cash goes from 1000 to 1300. The
        // delivered-cash label shows 300 and the top cash bar shows 1300.
        Assert.Equal ("1300", PlayerPrefs.GetString ("Cash"));
        Assert.Equal ("300", Text (game.deliveredCash));
        Assert.Equal ("1300", Text (game.cashBar));

        // Collecting the cash hides the delivered-cash label and shows the rays, whose clip Engine
        // records as played on the vehicle camera.
        game.controls.OnCashCollection ();
        Assert.False (game.deliveredCash.activeSelf);
        Assert.True (game.rays.activeSelf && game.rays.GetComponent<Image> ().enabled);
        Assert.Contains ("PlayOneShot rays on VehicleCamera", Engine.records);
    }

    // Level 1: ten pumpkins, then ten carrots, each on a plant that its tap hides, then the drive
    // to both drop-offs. The sparkles' clip ends before the carrots start.
    [Fact]
    public void ALevelOfTwoProduceTypesPaysEachDeliveryAndThenIsComplete ()
    {
        var game = new Gameplay (cash: "1000", levelID: 1);
        // The carrot task sits beside the pumpkin task in level 1. Each plant's Root child carries
        // the Collider and CollectItem that take the tap, and the Carrot tag pairs the task with
        // the carrot shop.
        var carrots = Make ("Carrots", game.level);
        carrots.tag = "Carrot";
        var plants = new GameObject[10];
        for (int i = 0; i < 10; i++)
            Make ("Root", plants[i] = Make ("Carrot" + i, carrots), typeof (Collider), typeof (CollectItem)).GetComponent<CollectItem> ().audioClip = new AudioClip[4];
        carrots.SetActive (false);
        game.drive.transform.parent = game.level.transform;
        // The carrot shop shares the order bar with the pumpkin drop-off, so both deliveries show
        // there.
        var carrotShop = Make ("CarrotShop", game.drive, typeof (Collider), typeof (DeliverItem));
        carrotShop.tag = "Carrot";
        carrotShop.GetComponent<DeliverItem> ().orderBar = game.orderBar;
        // The sparkles are found by name because Gameplay keeps no field for them.
        var sparkles = GameObject.Find ("WhiteSparkles");

        game.StartCollecting ();
        game.Tap (10);
        // These end events close the pumpkin task. The farm camera's animation end and OnStart
        // then lead into the carrot task.
        sparkles.SendMessage ("OnAnimationEnd");
        game.stars.SendMessage ("OnAnimationEnd");
        Engine.Frame ();
        Engine.Frame ();
        game.farmCamera.SendMessage ("OnAnimationEnd");
        game.controls.OnStart ();
        // Child 0 of each plant is its Root, which takes the tap.
        foreach (var plant in plants)
            plant.transform.GetChild (0).gameObject.SendMessage ("OnMouseDown");
        Assert.Equal ("10 / 10", Text (game.itemBar));
        sparkles.SendMessage ("OnAnimationEnd");
        game.stars.SendMessage ("OnAnimationEnd");
        Engine.Frame ();
        Engine.Frame ();
        // With both tasks collected, the instruction is shown before the drive.
        Assert.True (game.instruction.activeSelf);
        game.controls.OnContinue ();

        // For each shop, one second of held race must move the truck more than 5 along z before
        // the trigger. Each delivery of ten items shows 1000 before it is collected.
        foreach (var shop in new[] { game.dropOff, carrotShop })
        {
            Vector3 from = game.Truck.transform.position;
            game.controls.OnRaceDown ();
            Engine.Run (1);
            game.controls.OnRaceUp ();
            Assert.True (game.Truck.transform.position.z > from.z + 5, "moved from " + from);
            shop.SendMessage ("OnTriggerEnter", game.Pickup);
            game.controls.OnOrderBar ();
            Assert.Equal ("1000", Text (game.deliveredCash));
            game.controls.OnCashCollection ();
            Engine.Frame ();
        }
        // Starting at 1000, two deliveries of 1000 leave 3000. One more frame ends the level,
        // saves LevelComplete and loads level 7.
        Assert.Equal ("3000", PlayerPrefs.GetString ("Cash"));
        Engine.Frame ();
        Assert.Equal ("LevelComplete", PlayerPrefs.GetString ("GameOver"));
        Assert.Equal (7, Application.loadedLevel);
    }

    [Theory]
    [InlineData ("Refuel", "0")]
    [InlineData ("Repair", "-1250")]
    public void RefuelAndRepairChargeTheCashAndDeliverNoProduce (string dropOff, string cash)
    {
        var game = new Gameplay (cash: "1000");
        game.StartCollecting ();
        game.Tap (10);
        game.stars.SendMessage ("OnAnimationEnd");
        Engine.Frame ();
        game.controls.OnContinue ();
        // Retagging the pumpkin drop-off turns it into a refuel or repair stop, and the order bar
        // shows that tag's sprite.
        game.dropOff.tag = dropOff;
        game.dropOff.SendMessage ("OnTriggerEnter", game.Pickup);
        Assert.Equal (dropOff, Sprite (game.orderBar));
        game.controls.OnOrderBar ();
        // From 1000, a refuel leaves 0 and a repair leaves -1250, so the cash may go below zero.
        // The drive stays active after the cash is collected.
        Assert.Equal (cash, PlayerPrefs.GetString ("Cash"));
        game.controls.OnCashCollection ();
        Assert.True (game.drive.activeSelf);
    }
}

/*
 * Tests produce collection. BeginLevel sets the per-type targets for the stored LevelID, a tap is
 * sent to a CollectItem as OnMouseDown, and GamePlay's TaskCompletionFlags loads one box onto the
 * truck for each completed type. Farm builds the canvas, effects, camera, Stars and ItemBar that a
 * tap looks up, plus a task object tagged with the produce. Item adds a CollectItem with four
 * empty audio clips. The counters and totals are static, so each test sets the ones it reads.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProduceTests : Scene
{
    // The farm's objects that CollectItem looks up, and one task of the produce, tagged with it.
    static GameObject Farm (string produce)
    {
        var canvas = Make ("Canvas");
        for (int i = 0; i < 8; i++)
            Make ("Child" + i, canvas);
        Make ("WhiteSparkles", null, typeof (Animator));
        Make ("FarmCamera", null, typeof (AudioSource));
        Make ("Stars", null, typeof (Image), typeof (Animator));
        Labelled ("ItemBar", "").transform.GetChild (0).gameObject.AddComponent<Animation> ();
        var task = Make (produce + "s");
        task.tag = produce;
        return task;
    }

    static GameObject Item (string produce, GameObject parent)
    {
        var item = Make (produce, parent, typeof (CollectItem));
        item.GetComponent<CollectItem> ().audioClip = new AudioClip[4];
        return item;
    }

    [Theory]
    [InlineData (0, 10, 0, 0, 0, 0, 0, 0, 0, 1)]
    [InlineData (1, 10, 0, 10, 0, 0, 0, 0, 0, 2)]
    [InlineData (2, 0, 0, 10, 0, 0, 24, 0, 0, 2)]
    [InlineData (3, 0, 10, 0, 0, 0, 0, 9, 0, 2)]
    [InlineData (4, 0, 0, 0, 10, 0, 24, 9, 0, 3)]
    [InlineData (5, 10, 10, 0, 10, 0, 0, 0, 0, 3)]
    [InlineData (6, 0, 0, 0, 10, 0, 24, 9, 4, 4)]
    [InlineData (7, 0, 0, 10, 10, 10, 0, 9, 0, 4)]
    [InlineData (8, 10, 10, 10, 10, 0, 24, 0, 0, 5)]
    [InlineData (9, 0, 0, 0, 10, 10, 24, 9, 4, 5)]
    [InlineData (10, 10, 10, 10, 10, 10, 24, 9, 0, 7)]
    [InlineData (11, 0, 0, 0, 0, 0, 0, 0, 0, 0)]
    public void EachLevelSetsItsTargets (int level, int pumpkin, int watermelon, int carrot, int cabbage, int corn, int egg, int milk, int meat, int items)
    {
        // Both are preset to 9 so that each row proves BeginLevel writes them: no row expects 9
        // for meat or items.
        CollectItem.totalMeat = CollectItem.totalItems = 9;
        PlayerPrefs.SetInt ("LevelID", level);
        // In every row the item count equals the number of nonzero targets; for example, level 4
        // has cabbage, egg and milk, so 3, and level 11 leaves everything at 0.
        CollectItem.BeginLevel ();
        Assert.Equal (new[] { pumpkin, watermelon, carrot, cabbage, corn, egg, milk, meat, items },
            new[] { CollectItem.totalPumpkin, CollectItem.totalWatermelon, CollectItem.totalCarrot, CollectItem.totalCabbage,
                CollectItem.totalCorn, CollectItem.totalEgg, CollectItem.totalMilk, CollectItem.totalMeat, CollectItem.totalItems });
    }

    [Fact]
    public void AnEggTapCountsFourAndHidesItsNest ()
    {
        PlayerPrefs.SetInt ("LevelID", 2);
        var nest = Make ("EggNest", Farm ("Egg"));
        var egg = Item ("Egg", nest);
        CollectItem.BeginLevel ();
        Engine.Frame ();
        // One tap on an egg counts 4 eggs worth 400 cash, shown against level 2's target of 24.
        egg.SendMessage ("OnMouseDown");
        Assert.Equal (4, CollectItem.eggCounter);
        Assert.Equal (400, CollectItem.eggCash);
        Assert.Equal ("4 / 24", Text (GameObject.Find ("ItemBar")));
        // The nest is hidden, while the egg itself stays active.
        Assert.False (nest.activeSelf);
        Assert.True (egg.activeSelf);
    }

    [Fact]
    public void ATapOnProduceWhoseTaskIsNotOnCountsNothing ()
    {
        PlayerPrefs.SetInt ("LevelID", 1);
        var carrots = Farm ("Carrot");
        var pumpkin = Item ("Pumpkin", Make ("Pumpkins"));
        Item ("Carrot", carrots);
        CollectItem.BeginLevel ();
        Engine.Frame ();
        // Only the carrot task is tagged, so the pumpkin tap counts nothing and leaves the bar's
        // text empty.
        pumpkin.SendMessage ("OnMouseDown");
        Assert.Equal (0, CollectItem.pumpkinCounter);
        Assert.True (pumpkin.activeSelf);
        Assert.Equal ("", Text (GameObject.Find ("ItemBar")));
    }

    [Theory]
    [InlineData (1, 0)]
    [InlineData (4, 8)]
    public void CompletedProduceTypesLoadOneBoxEachInTheirFixedOrder (int truck, int firstBox)
    {
        PlayerPrefs.SetInt ("Truck", truck);
        // Room for two boxes, and each loaded box takes one.
        TruckSelection.truckStorage = 2;
        CollectItem.collectedItems = 0;
        CollectItem.totalPumpkin = CollectItem.pumpkinCounter = 10;
        CollectItem.totalWatermelon = CollectItem.watermelonCounter = 10;
        var watermelons = Make ("Watermelons");
        watermelons.tag = "Watermelon";
        var pumpkins = Make ("Pumpkins");
        pumpkins.tag = "Pumpkin";
        var play = Make ("_Manager").AddComponent<GamePlay> ();
        play.itemBar = Make ("ItemBar");
        play.itemBoxes = new GameObject[16];
        for (int i = 0; i < 16; i++)
            (play.itemBoxes[i] = Make ("Box" + i)).SetActive (false);
        play.audioSource = Make ("Audio").AddComponent<AudioSource> ();
        play.audioClip = new AudioClip[2];
        Engine.Frame ();

        // Both types are complete; the first call loads pumpkins and hides their task, and leaves
        // watermelons for the second call.
        play.TaskCompletionFlags ();
        Assert.False (pumpkins.activeSelf);
        Assert.True (watermelons.activeSelf);
        // Truck 1's boxes start at index 0 and truck 4's at index 8, with one box per loaded type.
        Assert.True (play.itemBoxes[firstBox].activeSelf);
        Assert.False (play.itemBoxes[firstBox + 1].activeSelf);
        Assert.Equal (1, TruckSelection.truckStorage);

        play.TaskCompletionFlags ();
        Assert.False (watermelons.activeSelf);
        Assert.True (play.itemBoxes[firstBox + 1].activeSelf);
        Assert.Equal (0, TruckSelection.truckStorage);
        // collectedItems goes from 0 to 2, one per loaded type.
        Assert.Equal (2, CollectItem.collectedItems);
    }
}

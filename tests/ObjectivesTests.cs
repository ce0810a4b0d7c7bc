/*
 * Tests the objective dialog. Load sets the truck and level, builds Level1 under Levels with one
 * hidden child per task tagged with the task's name, adds the farm camera and the dialog, and runs
 * one frame. On reports whether a task child is active. The tests check that each task shows its
 * text and plays its farm camera view, and that collection tasks are skipped when the truck has no
 * storage left.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ObjectivesTests : Scene
{
    Text objective;
    GameObject level;

    void Load (int truck, params string[] tasks)
    {
        PlayerPrefs.SetInt ("Truck", truck);
        PlayerPrefs.SetInt ("LevelID", 0);
        Make ("FarmCamera", null, typeof (Animation));
        level = Make ("Level1", Make ("Levels"));
        foreach (var tag in tasks)
        {
            var task = Make (tag + "Task", level);
            task.tag = tag;
            task.SetActive (false);
        }
        level.SetActive (false);
        var dialog = Make ("ObjectiveDialog");
        Make ("Title", dialog);
        objective = Make ("ObjectiveText", dialog, typeof (Text)).GetComponent<Text> ();
        Make ("_Manager").AddComponent<GameObjectives> ().objectiveDialog = dialog.transform;
        Engine.Frame ();
    }

    bool On (int task) { return level.transform.GetChild (task).gameObject.activeSelf; }

    [Fact]
    public void EachTaskShowsItsObjectiveAndFarmView ()
    {
        Load (1, "Watermelon", "Corn", "Drive");
        Assert.Equal ("COLLECT WATERMELON FROM\nFARM.", objective.text);
        Assert.Contains ("Play Watermelon on FarmCamera", Engine.records);
        Assert.False (On (1));
        // Turning the first task off lets the next frame move on to the second task.
        level.transform.GetChild (0).gameObject.SetActive (false);
        Engine.Frame ();
        Assert.True (On (1));
        Assert.Equal ("COLLECT CORN FROM FARM.", objective.text);
        Assert.Contains ("Play Corn on FarmCamera", Engine.records);
    }

    [Fact]
    public void WithNoStorageLeftCollectionTasksAreSkipped ()
    {
        // Truck 0 gives the case with no storage left.
        Load (0, "Milk", "Drive");
        Assert.Equal ("COLLECT MILK FROM FARM.", objective.text);
        Assert.DoesNotContain ("Play Milk on FarmCamera", Engine.records);
        Assert.False (On (0));
        // One more frame skips the milk task without playing its camera view and switches the
        // drive task on.
        Engine.Frame ();
        Assert.True (On (1));
        Assert.Equal ("DRIVE TRUCK TO DELIVERY POINT.", objective.text);
        Engine.Run (1);
        // The drive task is still on a second later.
        Assert.True (On (1));
    }
}

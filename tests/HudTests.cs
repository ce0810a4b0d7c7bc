/*
 * Drives the in-game timer and life display through the Scene helpers. StartTimer wires a
 * TimeCounter to a Text and a RectTransform and runs one frame. The timer tests then advance time
 * with Engine.Run and read the shown text and the bar's x scale. The life test wires a PlayerLife
 * to a life bar and sends it collision messages by name, checking that only a fresh obstacle
 * contact, after the truck has left the previous obstacle, costs a life.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : Scene
{
    Text time;
    RectTransform fuel;

    void StartTimer (int level)
    {
        PlayerPrefs.SetInt ("Truck", 1);
        PlayerPrefs.SetInt ("LevelID", level);
        var timer = Make ("_Manager").AddComponent<TimeCounter> ();
        // Both fields are assigned before Engine.Frame runs, so the first frame already shows 5:00
        // in this Text.
        time = timer.timeText = Make ("Time", null, typeof (Text)).GetComponent<Text> ();
        fuel = timer.fuelBar = Make ("Fuel", null, typeof (RectTransform)).GetComponent<RectTransform> ();
        Engine.Frame ();
    }

    [Fact]
    public void TheFuelTimerCountsDownFromFiveMinutesAndStopsAtZero ()
    {
        StartTimer (3);
        Assert.Equal ("5:00", time.text);
        Engine.Run (1);
        Assert.Equal ("4:59", time.text);
        Engine.Run (59);
        Assert.Equal ("4:00", time.text);
        Engine.Run (1);
        Assert.Equal ("3:59", time.text);
        Engine.Run (240, 0.25f);
        Assert.Equal ("0:00", time.text);
        // The bar's scale once the clock reads 0:00; three more seconds must leave both this scale
        // and the text unchanged.
        float empty = fuel.localScale.x;
        Engine.Run (3);
        Assert.Equal ("0:00", time.text);
        Assert.Equal (empty, fuel.localScale.x);
    }

    [Theory]
    [InlineData (0, 0)]
    [InlineData (5, 0.0033333334f)]
    [InlineData (6, 0.0020833334f)]
    public void TheFuelBarShrinksEachSecondByItsLevelsStep (int level, float step)
    {
        StartTimer (level);
        Engine.Run (2);
        // After two seconds the scale is 1 - 2 * step, which for level 5 is about 0.99333,
        // compared to five decimal places; level 0's zero step leaves the bar at 1.
        Assert.Equal (1 - 2 * step, fuel.localScale.x, 5);
    }

    [Fact]
    public void EachObstacleContactCostsOneLifeUntilTheTruckLeavesIt ()
    {
        TruckSelection.truckDamage = 4;
        var lifeBar = Make ("LifeBar");
        Make ("Heart", lifeBar);
        Make ("Lives", lifeBar, typeof (Text));
        var truck = Make ("Truck", null, typeof (PlayerLife));
        truck.GetComponent<PlayerLife> ().lifeBar = lifeBar;
        Engine.Frame ();
        // Child 1 of the life bar is the Lives text, which starts from truckDamage and so shows
        // X4.
        Assert.Equal ("X4", Text (lifeBar, 1));

        var rock = new Collision (Make ("Rock"));
        rock.gameObject.tag = "Obstacle";
        truck.SendMessage ("OnCollisionEnter", rock);
        Assert.Equal (3, PlayerLife.totalLives);
        Assert.Equal ("X3", Text (lifeBar, 1));
        Assert.Contains ("Vibrate", Engine.records);
        truck.SendMessage ("OnCollisionEnter", rock);
        // Leaving a road does not end the rock contact, so the rock's next enter still costs
        // nothing.
        truck.SendMessage ("OnCollisionExit", new Collision (Make ("Road 4")));
        truck.SendMessage ("OnCollisionEnter", rock);
        Assert.Equal (3, PlayerLife.totalLives);

        // Only leaving the rock itself lets the next contact count, and touching the untagged
        // fence in between costs nothing.
        truck.SendMessage ("OnCollisionExit", rock);
        truck.SendMessage ("OnCollisionEnter", new Collision (Make ("Fence")));
        Assert.Equal (3, PlayerLife.totalLives);
        truck.SendMessage ("OnCollisionEnter", rock);
        Assert.Equal ("X2", Text (lifeBar, 1));
    }
}

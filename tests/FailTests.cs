/*
 * Tests what happens when lives or time run out. The revive dialog opens and counts down from 5, a
 * rewarded video restores the lives, and a fail saves LevelFail and loads level 7. Crash feeds
 * collisions with an obstacle to the truck, and Engine time drives the countdowns.
 */
using UnityEngine;
using Xunit;

public class FailTests : Scene
{
    /// <summary>
    /// Each enter-and-exit pair against an object tagged Obstacle counts as one crash. Six crashes
    /// are enough to open the revive dialog in these tests.
    /// </summary>
    static void Crash (GameObject truck, int times)
    {
        var obstacle = Make ("Rock");
        obstacle.tag = "Obstacle";
        for (int i = 0; i < times; i++)
        {
            truck.SendMessage ("OnCollisionEnter", new Collision (obstacle));
            truck.SendMessage ("OnCollisionExit", new Collision (obstacle));
        }
    }

    [Fact]
    public void WithAVideoLoadedNoLivesLeftOpensTheReviveAndTheVideoRestoresTheLives ()
    {
        var game = new Gameplay ();
        game.StartCollecting ();
        game.controls.OnContinue ();
        Engine.Run (1);
        Crash (game.Truck, 6);
        Engine.Frame ();
        Assert.True (game.lifeDamage.activeSelf);
        // While the dialog is open the level holds: it is still level 6 and no fail is saved.
        Assert.Equal (6, Application.loadedLevel);
        Assert.NotEqual ("LevelFail", PlayerPrefs.GetString ("GameOver"));

        // The video's resume restores 6 lives, shown as X6 on the life bar's second child. Seven
        // seconds later the level is still running.
        game.controls.OnLifeDamageResume ();
        Assert.Equal (6, PlayerLife.totalLives);
        Assert.Equal ("X6", Text (game.lifeBar, 1));
        Assert.False (game.lifeDamage.activeSelf);
        Engine.Run (7);
        Assert.Equal (6, Application.loadedLevel);

        // A second video ready: the next fail counts down from 5 again and then fails.
        ConsoliAds.Instance.LoadRewarded (5);
        Engine.Run (1.1f);
        Crash (game.Truck, 6);
        Engine.Frame ();
        // The countdown starts again at 5, and after seven seconds the level fails.
        Assert.Equal ("5", Text (game.lifeDamage));
        Engine.Run (7);
        Assert.Equal ("LevelFail", PlayerPrefs.GetString ("GameOver"));
        Assert.Equal (7, Application.loadedLevel);
    }

    // Resumed before or after the timer's next tick at 0:00, which cancels its repeat.
    [Theory]
    [InlineData (0.5f)]
    [InlineData (2)]
    public void AReviveByTimeCountsTheFuelDownAgainFromTheLevelsTime (float wait)
    {
        var game = new Gameplay ();
        // Stepping 300 seconds plus the wait in quarter-second frames runs the five-minute clock
        // out and opens the revive. Resuming restarts the clock at 5:00, and ten seconds later it
        // reads 4:50.
        Engine.Run (300 + wait, 0.25f);
        Assert.True (game.lifeDamage.activeSelf);
        game.controls.OnLifeDamageResume ();
        Assert.Equal ("5:00", Text (game.timeBar));
        Engine.Run (10);
        Assert.Equal ("4:50", Text (game.timeBar));
    }

    [Fact]
    public void TheReviveDialogCountsDownFromFiveThenFails ()
    {
        var game = new Gameplay ();
        Engine.Run (1);
        // Zero lives open the dialog at 5. After 5.5 seconds it reads 0 but the level stays, and
        // one more second fails it.
        PlayerLife.totalLives = 0;
        Engine.Frame ();
        Assert.Equal ("5", Text (game.lifeDamage));
        Engine.Run (5.5f);
        Assert.Equal ("0", Text (game.lifeDamage));
        Assert.Equal (6, Application.loadedLevel);
        Engine.Run (1);
        Assert.Equal ("LevelFail", PlayerPrefs.GetString ("GameOver"));
        Assert.Equal (7, Application.loadedLevel);

        // Restart must set the time scale back to 1 even when it was 0, and the loaded level stays
        // 7.
        Time.timeScale = 0;
        game.controls.OnLifeDamageRestart ();
        Assert.Equal (1, Time.timeScale);
        Assert.Equal (7, Application.loadedLevel);
    }

    [Fact]
    public void WithNoVideoReadyNoLivesLeftFailsTheLevel ()
    {
        var game = new Gameplay ();
        Engine.Frame ();
        // With no video loaded, zero lives fail the level on the next frame and the revive dialog
        // never opens.
        PlayerLife.totalLives = 0;
        Engine.Frame ();
        Assert.Equal ("LevelFail", PlayerPrefs.GetString ("GameOver"));
        Assert.Equal (7, Application.loadedLevel);
        Assert.False (game.lifeDamage.activeSelf);
    }
}

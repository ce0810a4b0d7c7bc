using UnityEngine;
using Xunit;

public class FailTests : Scene
{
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
        Assert.Equal (0, Application.loadedLevel);
        Assert.NotEqual ("LevelFail", PlayerPrefs.GetString ("GameOver"));

        game.controls.OnLifeDamageResume ();
        Assert.Equal (6, PlayerLife.totalLives);
        Assert.Equal ("X6", Text (game.lifeBar, 1));
        Assert.False (game.lifeDamage.activeSelf);
        Engine.Run (7);
        Assert.Equal (0, Application.loadedLevel);
    }

    [Fact]
    public void WithNoVideoReadyNoLivesLeftFailsTheLevel ()
    {
        var game = new Gameplay ();
        Engine.Frame ();
        PlayerLife.totalLives = 0;
        Engine.Frame ();
        Assert.Equal ("LevelFail", PlayerPrefs.GetString ("GameOver"));
        Assert.Equal (1, Application.loadedLevel);
        Assert.False (game.lifeDamage.activeSelf);
    }
}

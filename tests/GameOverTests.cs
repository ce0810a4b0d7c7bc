/*
 * Tests the game-over screen loaded as level 7. It covers unlocking the next level, the rating
 * prompt on every third completion, the fail view, the buttons and the remove-ads purchase. Load
 * saves the result and progress to PlayerPrefs, loads level 7 and builds the screen's objects. One
 * frame later the screen has acted on them, and each test checks PlayerPrefs, which objects are
 * shown and Engine.records.
 */
using UnityEngine;
using Xunit;

public class GameOverTests : Scene
{
    /// <summary>
    /// Set by Load. The tests call its button handlers directly.
    /// </summary>
    GameOver screen;
    /// <summary>
    /// The Next button, which stays hidden when there is no level after this one.
    /// </summary>
    GameObject next;

    void Load (string result, int levelID, int unlockedLevel = 3, int completions = 0)
    {
        PlayerPrefs.SetString ("GameOver", result);
        PlayerPrefs.SetInt ("LevelID", levelID);
        PlayerPrefs.SetInt ("UnlockedLevel", unlockedLevel);
        // The completions count is saved under CallRU, and the screen raises it or resets it.
        PlayerPrefs.SetInt ("CallRU", completions);
        Application.LoadLevel (7);
        next = Make ("Next");
        Make ("MainMenu");
        Make ("Restart");
        Make ("RateUs");
        // LevelStatus starts with no sprite, and a fail sets it to GameOver.
        Picture ("LevelStatus", "");
        screen = Make ("GameOver", null, typeof (AudioSource), typeof (GameOver)).GetComponent<GameOver> ();
        screen.audioSource = screen.GetComponent<AudioSource> ();
        screen.levelCompleteClip = new AudioClip { name = "complete" };
        screen.levelFailClip = new AudioClip { name = "fail" };
        screen.rateUsDialog = Make ("RateUsDialog");
        screen.particles = Make ("Particles");
        screen.removeAds = Make ("RemoveAds");
        // The dialog and particles start hidden, so the tests see whether the screen shows them.
        screen.rateUsDialog.SetActive (false);
        screen.particles.SetActive (false);
        Engine.Frame ();
    }

    /// <summary>
    /// Only completing the highest unlocked level raises UnlockedLevel: level 3 of 3 gives 4, while
    /// level 2 leaves it at 3. The completion count goes from 0 to 1 either way.
    /// </summary>
    [Theory]
    [InlineData (3, 4)]
    [InlineData (2, 3)]
    public void ACompletedLevelUnlocksTheNextOnlyFromTheHighest (int levelID, int unlocked)
    {
        Load ("LevelComplete", levelID);
        Assert.Equal (unlocked, PlayerPrefs.GetInt ("UnlockedLevel"));
        Assert.True (screen.particles.activeSelf && next.activeSelf);
        Assert.Contains ("PlayOneShot complete on GameOver", Engine.records);
        Assert.Equal (1, PlayerPrefs.GetInt ("CallRU"));
        Assert.False (screen.rateUsDialog.activeSelf);
    }

    [Fact]
    public void TheLastLevelHasNoNextAndUnlocksNoFurther ()
    {
        // Level 10 is the last, so Next stays hidden and UnlockedLevel stays 10.
        Load ("LevelComplete", 10, 10);
        Assert.False (next.activeSelf);
        Assert.Equal (10, PlayerPrefs.GetInt ("UnlockedLevel"));
    }

    /// <summary>
    /// With two completions saved, this completion is the third. If never rated (RateUs 0), the
    /// dialog opens and the count resets to 0. If rated, no dialog opens and the count reaches 3.
    /// </summary>
    [Theory]
    [InlineData (0, true, 0)]
    [InlineData (1, false, 3)]
    public void EveryThirdCompletionAsksForARatingUntilRated (int rated, bool asked, int completions)
    {
        PlayerPrefs.SetInt ("RateUs", rated);
        Load ("LevelComplete", 1, 5, 2);
        Assert.Equal (asked, screen.rateUsDialog.activeSelf);
        Assert.Equal (completions, PlayerPrefs.GetInt ("CallRU"));
    }

    [Fact]
    public void AFailedLevelShowsGameOverWithoutNext ()
    {
        Load ("LevelFail", 3);
        Assert.Equal ("GameOver", Sprite (GameObject.Find ("LevelStatus")));
        Assert.False (next.activeSelf);
        Assert.Contains ("PlayOneShot fail on GameOver", Engine.records);
        Assert.Equal (3, PlayerPrefs.GetInt ("UnlockedLevel"));
    }

    [Fact]
    public void TheButtonsLeaveAndTheRatingDialogCloses ()
    {
        Load ("LevelComplete", 1, 5, 2);
        // Cross, feedback and review each close the dialog. Only review saves RateUs as 1 and
        // opens a web address, which Engine records.
        screen.OnCross ();
        Assert.False (screen.rateUsDialog.activeSelf);
        screen.rateUsDialog.SetActive (true);
        screen.OnFeedback ();
        Assert.False (screen.rateUsDialog.activeSelf);
        screen.rateUsDialog.SetActive (true);
        screen.OnReview ();
        Assert.False (screen.rateUsDialog.activeSelf);
        Assert.Equal (1, PlayerPrefs.GetInt ("RateUs"));
        Assert.Contains (Engine.records, r => r.StartsWith ("OpenURL https://"));

        // Restart reloads gameplay level 6, Next loads level 1 and Home loads level 2.
        screen.OnRestart ();
        Assert.Equal (6, Application.loadedLevel);
        screen.OnNext ();
        Assert.Equal (1, Application.loadedLevel);
        screen.OnHome ();
        Assert.Equal (2, Application.loadedLevel);
    }

    [Fact]
    public void RemoveAdsIsBoughtOnlyWhilePaidAndThenHides ()
    {
        Load ("LevelFail", 3);
        // Until the purchase is paid the button stays. Once IAPPlugin is set to pay, the same call
        // hides it a frame later.
        screen.OnRemoveAds ("removeads");
        Engine.Frame ();
        Assert.True (screen.removeAds.activeSelf);
        IAPPlugin.PayForTest (true);
        screen.OnRemoveAds ("removeads");
        Engine.Frame ();
        Assert.False (screen.removeAds.activeSelf);
    }
}

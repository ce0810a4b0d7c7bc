/*
 * Tests link text and the fade. Tapping link text on a TextPic opens the URL that HrefManager
 * lists under that link's name, and this still works after the object is switched off and on. The
 * Fading component brings its image's alpha to about half after half a second and hides the image
 * after about a second.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

public class ScreenEffectsTests : Scene
{
    [Fact]
    public void ATappedLinkOpensItsUrl ()
    {
        var credits = Make ("Credits", null, typeof (TextPic), typeof (HrefManager));
        credits.GetComponent<TextPic> ().text = "Art by <a href=artist>our artist</a>, music by <a href=band>the band</a>.";
        credits.GetComponent<HrefManager> ().hyperLinkDetails = new List<HyperLinkDetails> {
            new HyperLinkDetails { hyperlinkName = "artist", hyperlinkURL = "https://example.com/artist" },
            new HyperLinkDetails { hyperlinkName = "band", hyperlinkURL = "https://example.com/band" } };
        Engine.Frame ();
        credits.GetComponent<TextPic> ().Tap ("the band");
        // The tap records only the band's URL.
        Assert.Equal (new[] { "OpenURL https://example.com/band" }, Engine.records);

        credits.SetActive (false);
        // After reactivation the links must still work, and the second tap becomes the second
        // record.
        credits.SetActive (true);
        Engine.Frame ();
        credits.GetComponent<TextPic> ().Tap ("our artist");
        Assert.Equal ("OpenURL https://example.com/artist", Engine.records[1]);
    }

    [Fact]
    public void TheFadeTakesASecondThenHidesTheImage ()
    {
        var fade = Make ("Fade", null, typeof (Image));
        Make ("Fader").AddComponent<Fading> ().fadeImage = fade.GetComponent<Image> ();
        Engine.Run (0.5f);
        // Halfway through, the alpha lies between 0.45 and 0.55.
        Assert.InRange (fade.GetComponent<Image> ().color.a, 0.45f, 0.55f);
        Assert.True (fade.activeSelf);
        Engine.Run (0.6f);
        Assert.False (fade.activeSelf);
    }
}

/*
 * Checks the loading screen: one second in, the picture shows its second frame and no scene is
 * loaded yet; after one more second it shows the third frame and scene 6 is loaded.
 */
using UnityEngine;
using Xunit;

public class LoadingTests : Scene
{
    [Fact]
    public void ShowsTheThreeFramesASecondApartThenLoadsLevelSix ()
    {
        var loading = Picture ("Loading", "2D/Loading/Loading1");
        loading.AddComponent<Loading> ().loading = loading;

        Engine.Run (1);
        Assert.Equal ("Loading2", Sprite (loading));
        Assert.Equal (0, Application.loadedLevel);

        Engine.Run (1);
        Assert.Equal ("Loading3", Sprite (loading));
        Assert.Equal (6, Application.loadedLevel);
    }
}

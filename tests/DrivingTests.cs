using UnityEngine;
using Xunit;

public class DrivingTests : Scene
{
    [Fact]
    public void TheDriveButtonsMoveAndTurnTheTruckUnlessItIsHeld ()
    {
        var game = new Gameplay ();
        game.StartCollecting ();
        game.controls.OnContinue ();
        Engine.Frame ();
        var truck = game.Truck.transform;
        Assert.Same (game.targets[0].transform, truck);

        game.controls.OnRaceDown ();
        Engine.Run (1);
        Assert.True (truck.position.z > 9, "moved " + truck.position);
        game.controls.OnRaceUp ();
        Vector3 stopped = truck.position;
        Engine.Run (1);
        Assert.Equal (stopped.z, truck.position.z, 3);

        game.controls.OnRightDown ();
        Engine.Run (1);
        Assert.True (truck.TransformDirection (Vector3.forward).x > 0.5f, "heading " + truck.TransformDirection (Vector3.forward));
        game.controls.OnRightUp ();

        game.controls.OnBrakeDown ();
        truck.GetComponent<Rigidbody> ().isKinematic = true;
        stopped = truck.position;
        Engine.Run (1);
        Assert.Equal (stopped.x, truck.position.x, 3);
        Assert.Equal (stopped.z, truck.position.z, 3);
    }
}

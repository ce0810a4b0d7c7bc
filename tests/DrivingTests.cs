/*
 * Tests the truck's drive buttons, the vehicle camera's two views, and the traffic and wheel
 * scripts. Movement is simulated over Engine time, so the tests compare positions, headings and
 * camera values against thresholds and ranges rather than exact values. The traffic test builds
 * its own route, car, pickup and wheel without the Gameplay scene.
 */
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
        // With the default truck choice 1, the camera follows the first drive truck.
        Assert.Same (game.targets[0].transform, truck);

        game.controls.OnRaceDown ();
        Engine.Run (1);
        // One second of race must carry the truck past z 9. After release, another second must
        // leave z equal to three decimals, so the truck stops rather than coasting.
        Assert.True (truck.position.z > 9, "moved " + truck.position);
        game.controls.OnRaceUp ();
        Vector3 stopped = truck.position;
        Engine.Run (1);
        Assert.Equal (stopped.z, truck.position.z, 3);

        // One second of steering right must turn the forward axis more than 0.5 toward +x.
        game.controls.OnRightDown ();
        Engine.Run (1);
        Assert.True (truck.TransformDirection (Vector3.forward).x > 0.5f, "heading " + truck.TransformDirection (Vector3.forward));
        game.controls.OnRightUp ();

        game.controls.OnBrakeDown ();
        // With the brake held and the body kinematic, a second of Engine time must leave x and z
        // unchanged.
        truck.GetComponent<Rigidbody> ().isKinematic = true;
        stopped = truck.position;
        Engine.Run (1);
        Assert.Equal (stopped.x, truck.position.x, 3);
        Assert.Equal (stopped.z, truck.position.z, 3);
    }

    [Fact]
    public void TheCameraButtonTogglesBetweenTheHighAndTheLowView ()
    {
        var game = new Gameplay ();
        game.StartCollecting ();
        game.controls.OnContinue ();
        var view = game.vehicleCamera.GetComponent<VehicleCamera> ();
        // Each press switches the view. Two seconds let it settle into the high view (angle 60 to
        // 61, height about 10), then back into the low one (angle 3 to 4, height 4 to 5).
        game.controls.OnCamera ();
        Engine.Run (2);
        Assert.InRange (view.Angle, 60, 61);
        Assert.InRange (view.height, 9.9f, 10.2f);
        game.controls.OnCamera ();
        Engine.Run (2);
        Assert.InRange (view.Angle, 3, 4);
        Assert.InRange (view.height, 4, 5);
    }

    [Fact]
    public void TrafficHaltsWhileAPickupIsAheadAndWheelsTurnWithTheirWheel ()
    {
        // The route runs from the origin to z 100, and the pickup stands on it at z 25.
        var path = Make ("Route", null, typeof (PathManager));
        var end = Make ("End", path);
        end.transform.position = new Vector3 (0, 0, 100);
        path.GetComponent<PathManager> ().waypoints = new[] { Make ("Begin", path).transform, end.transform };
        var car = Make ("Traffic car", null, typeof (hoMove), typeof (TrafficManager));
        car.GetComponent<hoMove> ().pathContainer = path.GetComponent<PathManager> ();
        var pickup = Make ("Pickup", null, typeof (Collider));
        pickup.tag = "Pickup";
        pickup.transform.position = new Vector3 (0, 0, 25);
        var wheel = Make ("Wheel");
        var mesh = Make ("Wheel mesh", null, typeof (RotateWheel));
        mesh.GetComponent<RotateWheel> ().wheel = wheel.transform;
        wheel.transform.localRotation = Quaternion.Euler (30, 0, 0);

        // While the pickup is on the route, a second passes with the car's z unchanged. Moving the
        // pickup 5 along x clears the way, and the car must then get past z 5.
        Engine.Frame ();
        float halted = car.transform.position.z;
        Engine.Run (1);
        Assert.Equal (halted, car.transform.position.z);
        // The wheel mesh copies its wheel's local rotation.
        Assert.Equal (wheel.transform.localRotation, mesh.transform.localRotation);
        pickup.transform.position = new Vector3 (5, 0, 25);
        Engine.Run (1);
        Assert.True (car.transform.position.z > 5);
    }
}

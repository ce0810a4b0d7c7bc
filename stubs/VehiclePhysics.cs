// Stand-in for the vehicle physics on the truck that the vehicle camera follows: each frame,
// unless the truck's Rigidbody is kinematic, it turns the truck by GameControls.vehicleSteering
// and moves it along its forward direction by GameControls.vehicleAcceleration.
using UnityEngine;

public class VehiclePhysics : MonoBehaviour
{
    // Units a second at full acceleration, and degrees a second at full steering.
    public float speed = 10;
    public float turnRate = 60;

    void Update ()
    {
        if (GetComponent<Rigidbody> ().isKinematic)
            return;
        transform.localRotation = transform.localRotation * Quaternion.Euler (0, GameControls.vehicleSteering * turnRate * Time.deltaTime, 0);
        transform.position = transform.position + transform.TransformDirection (Vector3.forward) * (GameControls.vehicleAcceleration * speed * Time.deltaTime);
    }
}

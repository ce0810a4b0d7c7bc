// Stand-in for the vehicle camera: each frame it places its object behind and above its target,
// height up, looking along the target's heading and pitched down by Angle degrees.
using System;
using UnityEngine;

public class VehicleCamera : MonoBehaviour
{
    public Transform target;
    public float Angle = 10;
    public float height = 5;
    public float distance = 10;

    void Update ()
    {
        Vector3 heading = target.TransformDirection (Vector3.forward);
        float yaw = (float) (Math.Atan2 (heading.x, heading.z) * 180 / Math.PI);
        transform.position = target.position - Quaternion.Euler (0, yaw, 0) * Vector3.forward * distance + Vector3.up * height;
        transform.rotation = Quaternion.Euler (Angle, yaw, 0);
    }
}

using UnityEngine;

/// <summary>
/// Copies the wheel's local rotation every frame so this mesh turns with it.
/// </summary>
public class RotateWheel : MonoBehaviour 
{
    public Transform wheel;

	// Update is called once per frame
	void Update () 
    {
        transform.localRotation = wheel.localRotation;
	}
}

/*
 * Forwards OnAnimationEnd to the GamePlay component on the object named _Manager.
 */
using UnityEngine;

public class FarmCamera : MonoBehaviour {

	public void OnAnimationEnd()
	{
		GameObject.Find ("_Manager").GetComponent<GamePlay> ().TaskCompletionFlags ();
	}
}

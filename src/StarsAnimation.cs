/*
 * When its animation ends, hides this star image and asks GamePlay on "_Manager" to run
 * TaskCompletionFlags.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarsAnimation : MonoBehaviour
{
    void OnAnimationEnd ()
    {
        gameObject.GetComponent<Image> ().enabled = false;

        GameObject.Find ("_Manager").GetComponent<GamePlay> ().TaskCompletionFlags ();
    }
}

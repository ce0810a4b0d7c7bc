/*
 * Hides this object when its animation fires OnAnimationEnd.
 */
using UnityEngine;
using UnityEngine.UI;

public class SparklesAnimation : MonoBehaviour
{
    void OnAnimationEnd ()
    {
        gameObject.SetActive (false);
    }
}

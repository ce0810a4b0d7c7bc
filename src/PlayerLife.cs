/*
 * Counts the player's remaining lives. Start seeds the static totalLives from
 * TruckSelection.truckDamage, and each collision with an object whose tag contains "Obstacle"
 * takes one life and refreshes the label. triggerEnter limits this to one loss per contact and is
 * cleared only when leaving something that is not road, terrain or bridge.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerLife : MonoBehaviour
{
    public GameObject lifeBar;

    public GameObject lifeDamage;

    public static int totalLives = 0;

    private bool triggerEnter;

	// Use this for initialization
	void Start () 
    {
        totalLives = TruckSelection.truckDamage;
        // The lifeBar's second child holds the count, shown as, for example, "X3".
        lifeBar.transform.GetChild (1).GetComponent<Text> ().text = "X" + totalLives;
	}

    void OnCollisionEnter (Collision collision)
    {
        if (!triggerEnter)
        {
            if (collision.gameObject.tag.Contains ("Obstacle"))
            {
                Handheld.Vibrate ();

                triggerEnter = true;

                totalLives--;
                lifeBar.transform.GetChild (1).GetComponent<Text> ().text = "X" + totalLives;
            }
        }
    }

    void OnCollisionExit (Collision collision)
    {
        if (!collision.gameObject.name.Contains ("Road") && !collision.gameObject.name.Contains ("Terrain") && !collision.gameObject.name.Contains ("Bridge"))
        {
            triggerEnter = false;
        }
    }
}

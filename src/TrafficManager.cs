/*
 * Each frame, pauses this object's hoMove while a 30-unit ray straight ahead hits a collider
 * tagged with "Pickup", and resumes it otherwise.
 */
using UnityEngine;

public class TrafficManager : MonoBehaviour {

	RaycastHit hit;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () 
	{

		Vector3 fwd = transform.TransformDirection(Vector3.forward);

		if (Physics.Raycast (transform.position, fwd, out hit, 30)) 
		{
            if (hit.collider.tag.Contains("Pickup"))
            {
                this.GetComponent<hoMove>().Pause();
            }
            else
                this.GetComponent<hoMove>().Resume();
		}
		else
			this.GetComponent<hoMove>().Resume();
	}
}

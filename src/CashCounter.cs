using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cash bar shown after a delivery. DeliverItem sets earnedCash at the drop-off; when the bar
/// is shown it writes the amount in its first child, adds it to the saved cash and shows the new
/// total in the "CashBar" text.
/// </summary>
public class CashCounter : MonoBehaviour {

	public static int earnedCash;

	void OnEnable () {
		transform.GetChild (0).GetComponent<Text> ().text = earnedCash.ToString ();
		PlayerPrefs.SetString ("Cash", (int.Parse (PlayerPrefs.GetString ("Cash", "0")) + earnedCash).ToString ());
		GameObject.Find ("CashBar").transform.GetChild (0).GetComponent<Text> ().text = PlayerPrefs.GetString ("Cash");
	}
}

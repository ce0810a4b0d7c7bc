/*
 * Handles arrival at a drop-off. When a collider whose tag contains "Pickup" enters this trigger,
 * the vehicle camera's music switches to cityGamePlay. If an order bar is assigned, the car is
 * frozen, the bar shows a sprite picked from this object's tag, the cash change is set, this stop
 * is hidden and the horn plays. SetOrderBar writes the tag's amount into CashCounter.earnedCash
 * and raises the shared static deliverItems count for item tags only.
 */
using UnityEngine;
using UnityEngine.UI;


public class DeliverItem : MonoBehaviour {

	public GameObject orderBar;
	public AudioClip cityGamePlay;
	public GameObject mapCamera;
	public AudioClip carHorn;

	/// <summary>
	/// Static, so the count is shared by every drop-off and persists across instances.
	/// </summary>
	public static int deliverItems;

	void OnTriggerEnter(Collider collider) {
		if (collider.tag.Contains ("Pickup")) 
		{
			GameObject.Find ("VehicleCamera").GetComponent<AudioSource> ().enabled = false;
			GameObject.Find ("VehicleCamera").GetComponent<AudioSource> ().clip = cityGamePlay;
			GameObject.Find ("VehicleCamera").GetComponent<AudioSource> ().enabled = true;

			if (orderBar) {

				// Making the car kinematic stops physics from moving it while the order bar is
				// shown.
				GameObject.FindWithTag ("car").GetComponent<Rigidbody> ().isKinematic = true;
				SetOrderBar (gameObject.tag);
				// Deactivating this stop means it cannot trigger a second delivery.
				gameObject.SetActive (false);
				GameObject.Find ("VehicleCamera").GetComponent<AudioSource> ().PlayOneShot (carHorn);
			}

			if (mapCamera)
			{
				mapCamera.SetActive(true);
			}
		}
	}

	void SetOrderBar (string tag) 
	{
		orderBar.SetActive (true);
		// For example, tag "Pumpkin" loads "2D/GamePlay/PumpkinOrder", while tag "Refuel" loads
		// "2D/GamePlay/Refuel".
		if (tag.Contains ("Pumpkin") || tag.Contains ("Watermelon") || tag.Contains ("Carrot") || tag.Contains ("Cabbage") || tag.Contains ("Egg") || tag.Contains ("Milk") ||
			tag.Contains ("Meat") || tag.Contains ("Corn")) {
			orderBar.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/GamePlay/" + tag + "Order");
			// Only produce drop-offs count as deliveries; Refuel and Repair stops do not.
			deliverItems += 1;
		} else {
			orderBar.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/GamePlay/" + tag);
		}



		// These checks are independent, so if a tag contains two names the later check wins: a tag
		// holding both "Corn" and "Egg" ends with eggCash.
		if (tag.Contains ("Pumpkin")) 
		{
			CashCounter.earnedCash = CollectItem.pumpkinCash; 
		}

		if (tag.Contains ("Watermelon")) 
		{
			CashCounter.earnedCash = CollectItem.watermelonCash; 
		}
			
		if (tag.Contains ("Carrot")) 
		{
			CashCounter.earnedCash = CollectItem.carrotCash; 
		}

		if (tag.Contains ("Cabbage")) 
		{
			CashCounter.earnedCash = CollectItem.cabbageCash; 
		}

		if (tag.Contains ("Corn")) 
		{
			CashCounter.earnedCash = CollectItem.cornCash; 
		}

		if (tag.Contains ("Egg")) 
		{
			CashCounter.earnedCash = CollectItem.eggCash; 
		}

		if (tag.Contains ("Milk")) 
		{
			CashCounter.earnedCash = CollectItem.milkCash; 
		}

		if (tag.Contains ("Meat")) 
		{
			CashCounter.earnedCash = CollectItem.meatCash; 
		}

		// Refuel and Repair stops set a negative amount, a cost rather than earnings.
		if (tag.Contains ("Refuel")) 
		{
			CashCounter.earnedCash = -1000;
		}

		if (tag.Contains ("Repair")) 
		{
			CashCounter.earnedCash = -2250;
		}
	}
}

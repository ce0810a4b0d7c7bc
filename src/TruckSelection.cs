/*
 * Runs the truck selection screen. The arrows cycle truckID through 1 to 5, show the matching
 * model and detail sprite, and play a camera animation. While the camera animation plays, the
 * locked, recommendation and unlock panels under "Truck" stay hidden. UnlockedTruck in PlayerPrefs
 * counts the owned trucks, which unlock in order, and Truck holds the chosen one. TruckStats
 * writes the static stats that the gameplay scene reads. Cash moves between the CashBar label and
 * the Cash key.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TruckSelection : MonoBehaviour 
{
	public GameObject[] trucks;

	public Image truckDetails;

    public GameObject leftArrow;
    public GameObject rightArrow;

	public GameObject cloudsOpen;
	public GameObject cloudsClose;
	public AudioClip carHorn;

	/// <summary>
	/// The truck on show, from 1 to 5. It is not saved, so the screen always opens on truck 1.
	/// </summary>
	int truckID = 1; //Set
	/// <summary>
	/// These are static, so they outlive this scene; TimeCounter uses truckFuel as its starting
	/// minutes.
	/// </summary>
	public static int truckFuel;
	public static int truckStorage;
	public static int truckDamage;
	/// <summary>
	/// Set by onUnlock and read again by onOk, so onOk depends on onUnlock having run for the same
	/// truck.
	/// </summary>
	int truckPrice;

    public GameObject dialog;

    public GameObject fullUpgrade;

    private void OnEnable()
    {
        InAppConsoli.onPurchaseSuccessfullEvent += OnSuccess;
    }

    private void OnDisable()
    {
        InAppConsoli.onPurchaseSuccessfullEvent -= OnSuccess;
    }

    void Start()
	{
        SetCash();

        // A fresh save reads 0 here, so the first truck is granted.
        if (PlayerPrefs.GetInt("UnlockedTruck") == 0)
        {
            PlayerPrefs.SetInt("UnlockedTruck", 1); //Set
        }

        // The chosen truck resets to 1 on every visit, matching truckID's start value.
        PlayerPrefs.SetInt("Truck", 1); //Set

        TruckStats(PlayerPrefs.GetInt("Truck"));
		iTween.PunchScale(GameObject.Find("Select"), iTween.Hash("x", -0.075, "y", -0.075, "delay", 1f, "time", 1, "looptype", "loop"));
		iTween.PunchScale(GameObject.Find("Back"), iTween.Hash("x", 0.075, "y", 0.075, "delay", 1f, "time", 1, "looptype", "loop"));
        iTween.PunchPosition(rightArrow, iTween.Hash("x", -10, "time", 1, "delay", 1.5f, "looptype", "loop"));
        iTween.PunchPosition(leftArrow, iTween.Hash("x", 10, "time", 1, "delay", 1.5f, "looptype", "loop"));

        if (fullUpgrade.GetComponent<Image>().sprite.name.Contains("FullUpgrade1"))
            iTween.PunchScale(fullUpgrade, iTween.Hash("x", 0.1, "y", 0.1, "delay", 0f, "time", 1, "looptype", "loop"));

    }
   
    void Update()
	{
        // With ads removed and all levels and trucks unlocked, the button switches to its bought
        // sprite and its pulse stops. The sprite-name check makes this happen once.
        if (PlayerPrefs.GetInt("Ads") == 1 && PlayerPrefs.GetInt("UnlockedLevel") == 10 && PlayerPrefs.GetInt("UnlockedTruck") == 5)
        {
            if (fullUpgrade.GetComponent<Image>().sprite.name.Contains("FullUpgrade1"))
            {
                fullUpgrade.GetComponent<Image>().sprite = Resources.Load<Sprite>("FullUpgrade2");
                iTween.Stop(fullUpgrade);
            }
        }

        // The arrows hide at the ends of the range, although both arrow handlers also wrap around.
        if (truckID == 1)
        {
            leftArrow.SetActive(false);
        }
        else
        {
            leftArrow.SetActive(true);
        }

        if (truckID == 5)
        {
            rightArrow.SetActive(false);
        }
        else
        {
            rightArrow.SetActive(true);
        }

        ///////////Locked
        if (truckID <= PlayerPrefs.GetInt("UnlockedTruck") || GameObject.Find("Main Camera").GetComponent<Animation>().isPlaying)
		{
            // Child 0, the locked panel, is hidden for owned trucks and during a camera move.
            GameObject.Find("Truck").transform.GetChild(0).gameObject.SetActive(false);
		}
		else
		{
            if(GameObject.Find("Main Camera").GetComponent<Animation>().isPlaying == false)
                GameObject.Find("Truck").transform.GetChild(0).gameObject.SetActive(true);
        }

        ///////////TruckToUnlock
        if (truckID > PlayerPrefs.GetInt("UnlockedTruck") || GameObject.Find("Main Camera").GetComponent<Animation>().isPlaying)
        {
            // Child 1, the recommendation text, is shown only for owned trucks and is also hidden
            // during a camera move.
            GameObject.Find("Truck").transform.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            if (GameObject.Find("Main Camera").GetComponent<Animation>().isPlaying == false)
                GameObject.Find("Truck").transform.GetChild(1).gameObject.SetActive(true);
        }

        ///////////Unlock, offered on the next locked truck only, as trucks unlock in order
        if (truckID != PlayerPrefs.GetInt("UnlockedTruck") + 1 || GameObject.Find("Main Camera").GetComponent<Animation>().isPlaying)
        {
            // Child 2 also needs enough progress: truck 2 needs UnlockedLevel 4, truck 3 needs 6,
            // truck 4 needs 8 and truck 5 needs 10. For example, with UnlockedTruck 2 and
            // UnlockedLevel 6, truck 3 shows it. If neither branch matches, the button keeps its
            // previous state.
            GameObject.Find("Truck").transform.GetChild(2).gameObject.SetActive(false);
        }
        else if ((truckID == 2 && PlayerPrefs.GetInt("UnlockedLevel") >= 4) || (truckID == 3 && PlayerPrefs.GetInt("UnlockedLevel") >= 6) || (truckID == 4 && PlayerPrefs.GetInt("UnlockedLevel") >= 8) || (truckID == 5 && PlayerPrefs.GetInt("UnlockedLevel") >= 10))
        {
            GameObject.Find("Truck").transform.GetChild(2).gameObject.SetActive(true);
        }

        TruckToUnlock(truckID);
    }

    /// <summary>
    /// Writes the locked label (child 0's first child) and the recommendation label for trucks 1 to
    /// 5; other ids leave both labels unchanged.
    /// </summary>
    void TruckToUnlock(int truckID)
    {
        if (truckID == 1)
        {
            GameObject.Find("Truck").transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Unlock On Level 1";
            GameObject.Find("Truck").transform.GetChild(1).GetComponent<Text>().text = "Recommended For Level 1 2 3";
        }
        if (truckID == 2)
        {
            GameObject.Find("Truck").transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Unlock On Level 4";
            GameObject.Find("Truck").transform.GetChild(1).GetComponent<Text>().text = "Recommended For Level 4 5";
        }
        if (truckID == 3)
        {
            GameObject.Find("Truck").transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Unlock On Level 6";
            GameObject.Find("Truck").transform.GetChild(1).GetComponent<Text>().text = "Recommended For Level 6 7";
        }
        if (truckID == 4)
        {
            GameObject.Find("Truck").transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Unlock On Level 8";
            GameObject.Find("Truck").transform.GetChild(1).GetComponent<Text>().text = "Recommended For Level 8 9";
        }
        if (truckID == 5)
        {
            GameObject.Find("Truck").transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Unlock On Level 10";
            GameObject.Find("Truck").transform.GetChild(1).GetComponent<Text>().text = "Recommended For Level 10";
        }
    }

    public void OnCashBar()
    {
        Application.LoadLevel("Store");
    }

    void SetCash()
    {
        GameObject.Find("CashBar").transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetString("Cash", "0");
    }

    /// <summary>
    /// Steps forward, wrapping 5 to 1. The loop acts only where i equals the new truckID. Because
    /// the array is zero-based and ids start at 1, it hides index i - 2 (the previous truck) and
    /// shows index i - 1.
    /// </summary>
    public void OnRightArrow()
	{
		if (truckID == 5) 
		{
			truckID = 1;
		} 
		else
		{
			truckID++;
		}

		for (int i = 1; i <= trucks.Length; i++)
		{
			if (i == truckID) 
			{
                if (truckID == 2)
                    GameObject.Find("Main Camera").GetComponent<Animation>().Play("TSCamera1");
                else if (truckID == 3)
                    GameObject.Find("Main Camera").GetComponent<Animation>().Play("TSCamera2");
                else if (truckID == 4)
                    GameObject.Find("Main Camera").GetComponent<Animation>().Play("TSCamera5");
                else if (truckID == 5)
                    GameObject.Find("Main Camera").GetComponent<Animation>().Play("TSCamera1");

                trucks[i - 2].SetActive(false);
				trucks[i - 1].SetActive(true);
				truckDetails.sprite = Resources.Load<Sprite>("2D/TruckSelection/Truck" + i);

				// Only an owned truck becomes the chosen Truck and loads its stats; a locked truck
				// is shown, but Truck keeps the last owned pick.
				if (truckID <= PlayerPrefs.GetInt ("UnlockedTruck")) //Set
				{
					PlayerPrefs.SetInt ("Truck", truckID);
					TruckStats(PlayerPrefs.GetInt ("Truck"));
				}
			}
		}
	}
	
	/// <summary>
	/// Mirrors OnRightArrow: 1 wraps to 5, index i (the truck after the new one) is hidden and
	/// index i - 1 is shown.
	/// </summary>
	public void OnLeftArrow()
	{
		if (truckID == 1) 
		{
			truckID = 5;
		}
		else
		{
			truckID--;
		}
		
		for (int i = trucks.Length; i >= 1; i--)
		{
			if (i == truckID) 
			{
                if (truckID == 1)
                    GameObject.Find("Main Camera").GetComponent<Animation>().Play("TSCamera3");

                if (truckID == 2)
                    GameObject.Find("Main Camera").GetComponent<Animation>().Play("TSCamera4");
                else if (truckID == 3)
                    GameObject.Find("Main Camera").GetComponent<Animation>().Play("TSCamera6");
                else if (truckID == 4)
                    GameObject.Find("Main Camera").GetComponent<Animation>().Play("TSCamera3");
                else if (truckID == 5)
                    GameObject.Find("Main Camera").GetComponent<Animation>().Play("TSCamera4");

                trucks[i].SetActive(false);
				trucks[i - 1].SetActive(true);
				truckDetails.sprite = Resources.Load<Sprite>("2D/TruckSelection/Truck" + i);

				if (truckID <= PlayerPrefs.GetInt ("UnlockedTruck")) //Set
				{
					PlayerPrefs.SetInt ("Truck", truckID);
					TruckStats(PlayerPrefs.GetInt ("Truck"));
				}
			}
		}
	}

	public void OnSelect()
	{
		Debug.Log (PlayerPrefs.GetInt ("Truck"));
		// Loads the scene three build indices ahead; OnBack goes three back.
		Application.LoadLevel(Application.loadedLevel + 3);
	}

	public void OnBack()
	{
		Application.LoadLevel(Application.loadedLevel - 3);
	}

	IEnumerator WaitForCloudsOpenAnimation(float WaitTime)
	{
		yield return new WaitForSeconds(WaitTime);
		gameObject.GetComponent<Fading>().enabled = true;
	}

	IEnumerator WaitForCloudsCloseAnimation(float WaitTime)
	{
		yield return new WaitForSeconds(WaitTime);
		Application.LoadLevel(Application.loadedLevel - 2);
	}

	public void PlayTruckSound()
	{
		GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot(carHorn);
	}

	/// <summary>
	/// Fuel is 5 for every truck. Storage rises from 2 to 7 and damage drops from 6 to 3 as the id
	/// grows. Any other id zeroes all three.
	/// </summary>
	void TruckStats(int truckId)
	{
		switch (truckId)
		{
			case 1:
				truckFuel = 5;
				truckStorage = 2;
				truckDamage = 6;
				break;
			case 2:
				truckFuel = 5;
				truckStorage = 3;
				truckDamage = 5;
				break;
			case 3:
				truckFuel = 5;
				truckStorage = 4;
				truckDamage = 4;
				break;
			case 4:
				truckFuel = 5;
				truckStorage = 5;
				truckDamage = 3;
				break;
			case 5:
				truckFuel = 5;
				truckStorage = 7;
				truckDamage = 3;
				break;
			default:
				truckFuel = 0;
				truckStorage = 0;
				truckDamage = 0;
				break;
		}

        Debug.Log("TruckFuel " + truckFuel);
        Debug.Log("TruckStorage " + truckStorage);
        Debug.Log("TruckDamage " + truckDamage);
	}

	/// <summary>
	/// Prices are 15000, 30000, 50000 and 80000 for trucks 2 to 5. The confirm button (dialog child
	/// 2) appears only when the parsed cash label covers the price. For example, 20000 cash for
	/// truck 3 shows the shortfall text.
	/// </summary>
	public void onUnlock()
	{
		if (truckID == 2)
		{
			truckPrice = 15000;
		}
		else if (truckID == 3)
		{
			truckPrice = 30000;
		}
		else if (truckID == 4)
		{
			truckPrice = 50000;
		}
		else if (truckID == 5)
		{
			truckPrice = 80000;
		}
        
        dialog.SetActive(true);
        if (int.Parse(GameObject.Find("CashBar").transform.GetChild(0).GetComponent<Text>().text) >= truckPrice)
        {
            dialog.transform.GetChild(0).GetComponent<Text>().text = "You have to pay " + truckPrice + " cash to\nunlock this truck.";
            dialog.transform.GetChild(2).gameObject.SetActive(true);
        }
        else
        {
            dialog.transform.GetChild(0).GetComponent<Text>().text = "You don't have " + truckPrice + " cash to\nunlock this truck.";
            dialog.transform.GetChild(2).gameObject.SetActive(false);
        }
    }
    
	public void onOk()
	{
        dialog.SetActive(false);

        // Repeats the cash check before paying. It then adds one owned truck, adds one to Truck,
        // subtracts the price from the label and saves the label text as Cash. For example, 40000
        // cash spent on truck 3 leaves 10000.
        if (int.Parse(GameObject.Find("CashBar").transform.GetChild(0).GetComponent<Text>().text) >= truckPrice)
        {
            PlayerPrefs.SetInt("UnlockedTruck", PlayerPrefs.GetInt("UnlockedTruck") + 1);
            PlayerPrefs.SetInt("Truck", PlayerPrefs.GetInt("Truck") + 1);
            GameObject.Find("CashBar").transform.GetChild(0).GetComponent<Text>().text = (int.Parse(GameObject.Find("CashBar").transform.GetChild(0).GetComponent<Text>().text) - truckPrice).ToString();
            PlayerPrefs.SetString("Cash", GameObject.Find("CashBar").transform.GetChild(0).GetComponent<Text>().text);
        }
    }

    public void onNotNow()
    {
        dialog.SetActive(false);
    }

    public void OnFullUpgrade(string name)
    {
        if (fullUpgrade.GetComponent<Image>().sprite.name.Contains("FullUpgrade1"))
        {
            IAPPlugin.BuyProduct(name);
        }
    }

    /// <summary>
    /// Writes the same PlayerPrefs rewards as Store.OnSuccess; unknown product ids change nothing.
    /// </summary>
    public void OnSuccess(string product)
    {
        Debug.Log("PurchaseHandler.onSuccess: " + product);
        switch (product)
        {
            case "removeads":
                PlayerPrefs.SetInt("Ads", 1);
                break;
            case "thousandbucks":
                PlayerPrefs.SetString("Cash", (int.Parse(PlayerPrefs.GetString("Cash", "0")) + 1000).ToString());
                break;
            case "twentyfivehundredbucks":
                PlayerPrefs.SetString("Cash", (int.Parse(PlayerPrefs.GetString("Cash", "0")) + 2500).ToString());
                PlayerPrefs.SetInt("Ads", 1);
                break;
            case "sixthousandbucks":
                PlayerPrefs.SetString("Cash", (int.Parse(PlayerPrefs.GetString("Cash", "0")) + 6000).ToString());
                PlayerPrefs.SetInt("Ads", 1);
                break;
            case "unlockall":
                PlayerPrefs.SetInt("UnlockedTruck", 5);
                PlayerPrefs.SetInt("UnlockedLevel", 10);
                PlayerPrefs.SetInt("Ads", 1);
                break;
        }
    }
}

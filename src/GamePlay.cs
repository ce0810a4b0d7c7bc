/*
 * Tracks item-collection tasks in the gameplay scene. TaskCompletionFlags, called from outside
 * this file, looks for the first active task object tagged with an item name whose CollectItem
 * counter has reached its total. It hides that object and the item bar, uses one unit of
 * TruckSelection.truckStorage and shows a matching crate on the truck. Hiding the task object is
 * what GameObjectives.EnableNextTask waits for before it advances, and it reads the lower storage
 * to skip later collect tasks. When nothing has just finished and the item bar is hidden, the
 * objective dialog opens with the item's icon and a looping character animation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour {
    public GameObject objectiveDialog;
    public GameObject itemBar;
    /// <summary>
    /// Crates shown on the truck: indices 0 to 7 serve trucks 1 to 3 and 8 to 15 serve trucks 4 to
    /// 6, each block in the order Pumpkin, Watermelon, Carrot, Cabbage, Corn, Egg, Milk, Meat, so
    /// the array needs at least 16 entries.
    /// </summary>
    public GameObject[] itemBoxes;
    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so only clips 0 and 1 are ever played
    /// and at least two are needed.
    /// </summary>
    public AudioClip[] audioClip;
    public AudioSource audioSource;
    /// <summary>
    /// Its sprite name must contain one of Character01 to Character14 for DialogCharacterAnimation
    /// to run.
    /// </summary>
    public GameObject dialogCharacter;

    /// <summary>
    /// Items are checked in a fixed order and only the first match is handled per call.
    /// GameObject.FindWithTag returns only active objects, so a task already switched off is not
    /// found again.
    /// </summary>
    public void TaskCompletionFlags () {
        // Worked example: on truck 2, with totalPumpkin 3 and pumpkinCounter 3, the task is
        // hidden, storage drops from 3 to 2, collectedItems rises by 1 and itemBoxes[0] is shown.
        if (GameObject.FindWithTag ("Pumpkin") && CollectItem.pumpkinCounter == CollectItem.totalPumpkin) {
            GameObject.FindWithTag ("Pumpkin").SetActive (false);
            itemBar.SetActive (false);
            // With a total of 0 the counter already equals it, so the task object is hidden
            // without using storage or showing a crate; the sound still plays.
            if (CollectItem.totalPumpkin >= 1) {
                Debug.Log ("Pumpkin");
                TruckSelection.truckStorage--;
                CollectItem.collectedItems++;
                // Truck ids outside 1 to 6 still use storage but show no crate.
                if (PlayerPrefs.GetInt ("Truck") >= 1 && PlayerPrefs.GetInt ("Truck") <= 3) {
                    itemBoxes[0].SetActive (true);
                } else if (PlayerPrefs.GetInt ("Truck") >= 4 && PlayerPrefs.GetInt ("Truck") <= 6)
                    itemBoxes[8].SetActive (true);
            }
            audioSource.PlayOneShot (audioClip[Random.Range (0, 2)]);
        } else if (GameObject.FindWithTag ("Watermelon") && CollectItem.watermelonCounter == CollectItem.totalWatermelon) {
            GameObject.FindWithTag ("Watermelon").SetActive (false);
            itemBar.SetActive (false);
            if (CollectItem.totalWatermelon >= 1) {
                Debug.Log ("Watermelon");
                TruckSelection.truckStorage--;
                CollectItem.collectedItems++;
                if (PlayerPrefs.GetInt ("Truck") >= 1 && PlayerPrefs.GetInt ("Truck") <= 3) {
                    itemBoxes[1].SetActive (true);
                } else if (PlayerPrefs.GetInt ("Truck") >= 4 && PlayerPrefs.GetInt ("Truck") <= 6)
                    itemBoxes[9].SetActive (true);
            }
            audioSource.PlayOneShot (audioClip[Random.Range (0, 2)]);
        } else if (GameObject.FindWithTag ("Carrot") && CollectItem.carrotCounter == CollectItem.totalCarrot) {
            GameObject.FindWithTag ("Carrot").SetActive (false);
            itemBar.SetActive (false);
            if (CollectItem.totalCarrot >= 1) {
                Debug.Log ("Carrot");
                TruckSelection.truckStorage--;
                CollectItem.collectedItems++;
                if (PlayerPrefs.GetInt ("Truck") >= 1 && PlayerPrefs.GetInt ("Truck") <= 3) {
                    itemBoxes[2].SetActive (true);
                } else if (PlayerPrefs.GetInt ("Truck") >= 4 && PlayerPrefs.GetInt ("Truck") <= 6)
                    itemBoxes[10].SetActive (true);
            }
            audioSource.PlayOneShot (audioClip[Random.Range (0, 2)]);
        } else if (GameObject.FindWithTag ("Cabbage") && CollectItem.cabbageCounter == CollectItem.totalCabbage) {
            GameObject.FindWithTag ("Cabbage").SetActive (false);
            itemBar.SetActive (false);
            if (CollectItem.totalCabbage >= 1) {
                Debug.Log ("Cabbage");
                TruckSelection.truckStorage--;
                CollectItem.collectedItems++;
                if (PlayerPrefs.GetInt ("Truck") >= 1 && PlayerPrefs.GetInt ("Truck") <= 3) {
                    itemBoxes[3].SetActive (true);
                } else if (PlayerPrefs.GetInt ("Truck") >= 4 && PlayerPrefs.GetInt ("Truck") <= 6)
                    itemBoxes[11].SetActive (true);
            }
            audioSource.PlayOneShot (audioClip[Random.Range (0, 2)]);
        } else if (GameObject.FindWithTag ("Corn") && CollectItem.cornCounter == CollectItem.totalCorn) {
            GameObject.FindWithTag ("Corn").SetActive (false);
            itemBar.SetActive (false);
            if (CollectItem.totalCorn >= 1) {
                Debug.Log ("Corn");
                TruckSelection.truckStorage--;
                CollectItem.collectedItems++;
                if (PlayerPrefs.GetInt ("Truck") >= 1 && PlayerPrefs.GetInt ("Truck") <= 3) {
                    itemBoxes[4].SetActive (true);
                } else if (PlayerPrefs.GetInt ("Truck") >= 4 && PlayerPrefs.GetInt ("Truck") <= 6)
                    itemBoxes[12].SetActive (true);
            }
            audioSource.PlayOneShot (audioClip[Random.Range (0, 2)]);
        } else if (GameObject.FindWithTag ("Egg") && CollectItem.eggCounter == CollectItem.totalEgg) {
            GameObject.FindWithTag ("Egg").SetActive (false);
            itemBar.SetActive (false);
            if (CollectItem.totalEgg >= 1) {
                Debug.Log ("Egg");
                TruckSelection.truckStorage--;
                CollectItem.collectedItems++;
                if (PlayerPrefs.GetInt ("Truck") >= 1 && PlayerPrefs.GetInt ("Truck") <= 3) {
                    itemBoxes[5].SetActive (true);
                } else if (PlayerPrefs.GetInt ("Truck") >= 4 && PlayerPrefs.GetInt ("Truck") <= 6)
                    itemBoxes[13].SetActive (true);
            }
            audioSource.PlayOneShot (audioClip[Random.Range (0, 2)]);
        } else if (GameObject.FindWithTag ("Milk") && CollectItem.milkCounter == CollectItem.totalMilk) {
            GameObject.FindWithTag ("Milk").SetActive (false);
            itemBar.SetActive (false);
            if (CollectItem.totalMilk >= 1) {
                Debug.Log ("Milk");
                TruckSelection.truckStorage--;
                CollectItem.collectedItems++;
                if (PlayerPrefs.GetInt ("Truck") >= 1 && PlayerPrefs.GetInt ("Truck") <= 3) {
                    itemBoxes[6].SetActive (true);
                } else if (PlayerPrefs.GetInt ("Truck") >= 4 && PlayerPrefs.GetInt ("Truck") <= 6)
                    itemBoxes[14].SetActive (true);
            }
            audioSource.PlayOneShot (audioClip[Random.Range (0, 2)]);
        } else if (GameObject.FindWithTag ("Meat") && CollectItem.meatCounter == CollectItem.totalMeat) {
            GameObject.FindWithTag ("Meat").SetActive (false);
            itemBar.SetActive (false);
            if (CollectItem.totalMeat >= 1) {
                Debug.Log ("Meat");
                TruckSelection.truckStorage--;
                CollectItem.collectedItems++;
                if (PlayerPrefs.GetInt ("Truck") >= 1 && PlayerPrefs.GetInt ("Truck") <= 3) {
                    itemBoxes[7].SetActive (true);
                } else if (PlayerPrefs.GetInt ("Truck") >= 4 && PlayerPrefs.GetInt ("Truck") <= 6)
                    itemBoxes[15].SetActive (true);
            }
            audioSource.PlayOneShot (audioClip[Random.Range (0, 2)]);
        } else if (itemBar.activeSelf == false) {
            ItemToBeCollected ();
            objectiveDialog.SetActive (true);
            StartCoroutine (DialogCharacterAnimation (0f));
            // Child 4 holds the item icon set by ItemToBeCollected; both tweens loop and begin
            // after a 1 second delay.
            iTween.PunchScale (objectiveDialog.transform.GetChild (4).gameObject, iTween.Hash ("x", 0.075, "y", 0.075, "delay", 1f, "time", 1, "looptype", "loop"));
            iTween.PunchPosition (objectiveDialog.transform.GetChild (3).gameObject, iTween.Hash ("y", 10, "delay", 1f, "time", 1, "looptype", "loop"));
        }
    }

    /// <summary>
    /// Uses the same item order as TaskCompletionFlags, so the icon matches the first active tagged
    /// task, and sprites load from Resources under 2D/GamePlay by item name. With no active tagged
    /// object the icon is left as it was.
    /// </summary>
    void ItemToBeCollected () {
        if (GameObject.FindWithTag ("Pumpkin")) {
            objectiveDialog.transform.GetChild (4).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/GamePlay/Pumpkin");
        } else if (GameObject.FindWithTag ("Watermelon")) {
            objectiveDialog.transform.GetChild (4).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/GamePlay/Watermelon");
        } else if (GameObject.FindWithTag ("Carrot")) {
            objectiveDialog.transform.GetChild (4).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/GamePlay/Carrot");
        } else if (GameObject.FindWithTag ("Cabbage")) {
            objectiveDialog.transform.GetChild (4).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/GamePlay/Cabbage");
        } else if (GameObject.FindWithTag ("Corn")) {
            objectiveDialog.transform.GetChild (4).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/GamePlay/Corn");
        } else if (GameObject.FindWithTag ("Egg")) {
            objectiveDialog.transform.GetChild (4).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/GamePlay/Egg");
        } else if (GameObject.FindWithTag ("Milk")) {
            objectiveDialog.transform.GetChild (4).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/GamePlay/Milk");
        } else if (GameObject.FindWithTag ("Meat")) {
            objectiveDialog.transform.GetChild (4).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/GamePlay/Meat");
        }
    }

    /// <summary>
    /// Steps the dialog character through frames Character01 to Character14 and back to 01. Each
    /// call waits waitTime, swaps to the next frame, starts a fresh call with 0.1 seconds and then
    /// ends. The first call passes 0, so the first swap comes at once, and a full cycle of 14
    /// frames then takes 1.4 seconds.
    /// </summary>
    IEnumerator DialogCharacterAnimation (float waitTime) {
        // The active check comes before the wait, so once the dialog is hidden one more frame is
        // swapped in and the next call ends the chain. A sprite name that matches none of the 14
        // also ends it.
        if (objectiveDialog.activeSelf) {
            // "Character01" is not contained in Character10 to Character14, so each frame name
            // reaches only its own branch.
            if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character01")) {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/MainMenu/Character02");
                StartCoroutine (DialogCharacterAnimation (0.1f));
            } else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character02")) {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/MainMenu/Character03");
                StartCoroutine (DialogCharacterAnimation (0.1f));
            } else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character03")) {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/MainMenu/Character04");
                StartCoroutine (DialogCharacterAnimation (0.1f));
            } else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character04")) {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/MainMenu/Character05");
                StartCoroutine (DialogCharacterAnimation (0.1f));
            } else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character05")) {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/MainMenu/Character06");
                StartCoroutine (DialogCharacterAnimation (0.1f));
            } else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character06")) {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/MainMenu/Character07");
                StartCoroutine (DialogCharacterAnimation (0.1f));
            } else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character07")) {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/MainMenu/Character08");
                StartCoroutine (DialogCharacterAnimation (0.1f));
            } else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character08")) {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/MainMenu/Character09");
                StartCoroutine (DialogCharacterAnimation (0.1f));
            } else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character09")) {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/MainMenu/Character10");
                StartCoroutine (DialogCharacterAnimation (0.1f));
            } else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character10")) {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/MainMenu/Character11");
                StartCoroutine (DialogCharacterAnimation (0.1f));
            } else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character11")) {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/MainMenu/Character12");
                StartCoroutine (DialogCharacterAnimation (0.1f));
            } else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character12")) {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/MainMenu/Character13");
                StartCoroutine (DialogCharacterAnimation (0.1f));
            } else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character13")) {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/MainMenu/Character14");
                StartCoroutine (DialogCharacterAnimation (0.1f));
            } else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character14")) {
                // The last frame wraps back to Character01, so the loop repeats for as long as the
                // dialog stays active.
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/MainMenu/Character01");
                StartCoroutine (DialogCharacterAnimation (0.1f));
            }
        }
    }
}

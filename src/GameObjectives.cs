/*
 * Runs the task sequence of the chosen level. The level is the child of the "Levels" object picked
 * by the saved LevelID, and each of its children is one task, shown one at a time. Start sets the
 * truck's stats and clears the collect and delivery counters before the first task is shown.
 * Update then polls every frame and moves on whenever the current task object has been deactivated
 * elsewhere, and once every task is passed it saves "LevelComplete" and loads the next scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameObjectives : MonoBehaviour {
    GameObject currentLevel;
    /// <summary>
    /// Index of the current task child within currentLevel; it only grows, and reaching childCount
    /// ends the level.
    /// </summary>
    int currentTaskIndex = 0;
    public Transform objectiveDialog;

    void Start () {
        // Stats are set first because ObjectiveText, reached through GetSelectedLevel, reads
        // truckStorage to decide whether to play the farm camera clip.
        ResetTruckStats (PlayerPrefs.GetInt ("Truck"));
        CollectItem.BeginLevel ();
        DeliverItem.deliverItems = 0;
        GetSelectedLevel ();
        Debug.Log (TruckSelection.truckStorage);
    }

    void Update () {
        if (currentTaskIndex < currentLevel.transform.childCount)
            EnableNextTask ();
        else{
            // GameOver.GameStatus reads this in the next scene to choose its win branch; the scene
            // loaded is the one right after this in the build order.
            PlayerPrefs.SetString ("GameOver", "LevelComplete");
            Application.LoadLevel(Application.loadedLevel + 1);
        }
    }

    void GetSelectedLevel () {
        currentLevel = GameObject.Find ("Levels").transform.GetChild (PlayerPrefs.GetInt ("LevelID")).gameObject;
        currentLevel.SetActive (true);
        currentLevel.transform.GetChild (currentTaskIndex).gameObject.SetActive (true);
        objectiveDialog.GetChild (1).GetComponent<Text> ().fontSize = 26;
        objectiveDialog.GetChild (1).GetComponent<Text> ().text = ObjectiveText (currentLevel.transform.GetChild (0).tag);
    }

    void EnableNextTask () {
        // i starts and ends at currentTaskIndex, so the body runs once per call, for the task that
        // is current when the call starts.
        for (int i = currentTaskIndex, last = currentTaskIndex; i <= last; i++) {
            // A task counts as finished once its object is inactive, whether other gameplay code
            // switched it off or the storage check below did on an earlier frame.
            if (currentTaskIndex < currentLevel.transform.childCount && currentLevel.transform.GetChild (i).gameObject.activeSelf == false) {
                currentTaskIndex ++;
                if(currentTaskIndex < currentLevel.transform.childCount){
                    currentLevel.transform.GetChild (i + 1).gameObject.SetActive (true);
                    objectiveDialog.GetChild(1).GetComponent<Text> ().fontSize = 26;
                    objectiveDialog.GetChild (1).GetComponent<Text> ().text=ObjectiveText (currentLevel.transform.GetChild (i + 1).tag);
                }
            }
            Debug.Log (GameControls.onStart + " " + TruckSelection.truckStorage + " " + currentLevel.transform.GetChild (i).tag);
            // With no storage left, a collect task is switched off so the next frame treats it as
            // finished. Example: truck 1 has storage 2 and tasks Pumpkin, Carrot, Corn, Drive;
            // after two collections storage is 0, so Corn is disabled, skipped on the following
            // frame, and Drive becomes current.
            if (TruckSelection.truckStorage == 0 && !currentLevel.transform.GetChild (i).tag.Contains ("Drive")) {
                Debug.Log("Inside Function");
                currentLevel.transform.GetChild (i).gameObject.SetActive (false);
            }
        }
    }

    /// <summary>
    /// Picks the text by the first keyword found in the tag, in the order below, and returns null
    /// when none matches. The farm camera clip of the same name plays only while storage remains,
    /// so collect tasks about to be skipped for lack of space do not move the camera.
    /// </summary>
    string ObjectiveText (string taskTag) {
        Debug.Log (TruckSelection.truckStorage);
        if (taskTag.Contains ("Pumpkin")) {
            if (TruckSelection.truckStorage > 0)
                GameObject.Find ("FarmCamera").GetComponent<Animation> ().Play ("Pumpkin");
            return "COLLECT PUMPKIN FROM FARM.";
        } else if (taskTag.Contains ("Watermelon")) {
            if (TruckSelection.truckStorage > 0)
                GameObject.Find ("FarmCamera").GetComponent<Animation> ().Play ("Watermelon");
            return "COLLECT WATERMELON FROM\nFARM.";
        } else if (taskTag.Contains ("Carrot")) {
            if (TruckSelection.truckStorage > 0)
                GameObject.Find ("FarmCamera").GetComponent<Animation> ().Play ("Carrot");
            return "COLLECT CARROT FROM FARM.";
        } else if (taskTag.Contains ("Cabbage")) {
            if (TruckSelection.truckStorage > 0)
                GameObject.Find ("FarmCamera").GetComponent<Animation> ().Play ("Cabbage");
            return "COLLECT CABBAGE FROM FARM.";
        } else if (taskTag.Contains ("Corn")) {
            if (TruckSelection.truckStorage > 0)
                GameObject.Find ("FarmCamera").GetComponent<Animation> ().Play ("Corn");
            return "COLLECT CORN FROM FARM.";
        } else if (taskTag.Contains ("Egg")) {
            if (TruckSelection.truckStorage > 0)
                GameObject.Find ("FarmCamera").GetComponent<Animation> ().Play ("Egg");
            return "COLLECT EGG FROM FARM.";
        } else if (taskTag.Contains ("Milk")) {
            if (TruckSelection.truckStorage > 0)
                GameObject.Find ("FarmCamera").GetComponent<Animation> ().Play ("Milk");
            return "COLLECT MILK FROM FARM.";
        } else if (taskTag.Contains ("Meat")) {
            if (TruckSelection.truckStorage > 0)
                GameObject.Find ("FarmCamera").GetComponent<Animation> ().Play ("Meat");
            return "COLLECT MEAT FROM FARM.";
        } else if (taskTag.Contains ("Drive"))
            return "DRIVE TRUCK TO DELIVERY POINT.";
        else
            return null;
    }

    /// <summary>
    /// Ids 1 to 5 set fuel 5 and trade damage against storage, from storage 2 and damage 6 for id 1
    /// to storage 7 and damage 3 for id 5. Any other id, including the 0 that PlayerPrefs.GetInt
    /// returns for a missing key, zeroes all three, which makes EnableNextTask skip every task not
    /// tagged "Drive".
    /// </summary>
    void ResetTruckStats (int truckId) {
        switch (truckId) {
            case 1:
                TruckSelection.truckFuel = 5;
                TruckSelection.truckStorage = 2;
                TruckSelection.truckDamage = 6;
                break;
            case 2:
                TruckSelection.truckFuel = 5;
                TruckSelection.truckStorage = 3;
                TruckSelection.truckDamage = 5;
                break;
            case 3:
                TruckSelection.truckFuel = 5;
                TruckSelection.truckStorage = 4;
                TruckSelection.truckDamage = 4;
                break;
            case 4:
                TruckSelection.truckFuel = 5;
                TruckSelection.truckStorage = 5;
                TruckSelection.truckDamage = 3;
                break;
            case 5:
                TruckSelection.truckFuel = 5;
                TruckSelection.truckStorage = 7;
                TruckSelection.truckDamage = 3;
                break;
            default:
                TruckSelection.truckFuel = 0;
                TruckSelection.truckStorage = 0;
                TruckSelection.truckDamage = 0;
                break;
        }
    }

}

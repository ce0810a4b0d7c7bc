/*
 * Drives the level-selection screen: level buttons are scene objects named "1" to "10", and a
 * button whose first child is hidden counts as open. Progress lives in PlayerPrefs
 * ("UnlockedLevel", "LevelID", "UnlockedTruck", and "Cash" kept as a string), and it is read on
 * load to open buttons, highlight the newest level and fill the cash bar. The arrows page through
 * four groups of buttons, and SelectLevel records a pick. OnUnlock charges the dialog's price,
 * then the HideDialog coroutine raises the unlocked count and redraws the buttons. Navigation
 * moves by build index relative to this scene: -1, +1 or +2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {

    public GameObject lockedDialog;
    public GameObject unlockedDialog;
    public GameObject cloudsClose;
    public GameObject particles;

    /// <summary>
    /// Current page of buttons, 1 to 4; both arrow handlers wrap it around (4 to 1 and 1 to 4)
    /// before changing which buttons are drawn.
    /// </summary>
    private int levelGroup = 1;

    private void Awake () {
        //To remove pointer
        if(PlayerPrefs.GetInt("UnlockedLevel") >= 1) {
            // GameObject.Find only returns active objects, so once this runs, the checks in Start
            // no longer see "Wonderful" and animate the menu buttons instead of "Ok". This
            // hand-off depends on Awake running before Start.
            GameObject.Find("Wonderful").SetActive(false);
        }
    }

    private void Start () {

		// GetInt returns 0 when "Ads" was never set, so the interstitial is shown unless that key
		// holds some other value.
		if(PlayerPrefs.GetInt("Ads") == 0) {
			//The ConsoliAds Interstitial
   			ConsoliAds.Instance.ShowInterstitial(0);
		}

        SetCash();
        SetDefaultLevel();

        //The pointer
        if (GameObject.Find("Wonderful")) {
            // Both branches test the same lookup, so exactly one set of looping animations starts:
            // the "Ok" bounce while "Wonderful" is active, otherwise the four menu buttons.
            iTween.PunchPosition(GameObject.Find("Ok"),iTween.Hash("y", 10, "delay", 1f, "time", 1, "looptype", "loop"));
        }

        if (!GameObject.Find("Wonderful")) {
            //The pointer to select, back, right and left arrow
            iTween.PunchScale(GameObject.Find("Select"), iTween.Hash("x", -0.075, "y", -0.075, "delay", 1.0f, "time", 1, "looptype", "loop"));
            iTween.PunchScale(GameObject.Find("Back"), iTween.Hash("x", 0.075, "y", 0.075, "delay", 1.0f, "time", 1, "looptype", "loop"));
            iTween.PunchPosition(GameObject.Find("RightArrow"), iTween.Hash("x", -10, "time", 1, "delay", 1.5f, "looptype", "loop"));
            iTween.PunchPosition(GameObject.Find("LeftArrow"), iTween.Hash("x", 10, "time", 1, "delay", 1.5f, "looptype", "loop"));
        }
    }

    /// <summary>
    /// Opens buttons 1 through the stored "UnlockedLevel" by hiding each one's first child, makes
    /// that highest level the current "LevelID", and gives its button the _2 sprite. With nothing
    /// stored the count is 0: no button opens, "LevelID" becomes 0 and no sprite changes.
    /// </summary>
    private void SetDefaultLevel () {

        //Unlock all included level below unlocked level
        for(int i = 1; i <= PlayerPrefs.GetInt("UnlockedLevel"); i++) {
            GameObject.Find(i.ToString()).transform.GetChild(0).gameObject.SetActive(false);
        }

        PlayerPrefs.SetInt("LevelID", PlayerPrefs.GetInt("UnlockedLevel"));

    	if(PlayerPrefs.GetInt("UnlockedLevel") > 0) {
	        GameObject.Find(PlayerPrefs.GetInt("UnlockedLevel").ToString()).GetComponent<Image>().sprite = 
	            Resources.Load<Sprite>("2D/LevelSelection/Level" + PlayerPrefs.GetInt("UnlockedLevel").ToString() + "_2");
    	}
    }

    //On store/shop button clicked
    public void OnStore () {
        // Only navigates while neither "Locked" nor "Unlocked" is active in the scene, so an open
        // dialog blocks the store.
        if (!GameObject.Find("Locked") && !GameObject.Find("Unlocked")) {
            Application.LoadLevel(Application.loadedLevel + 1);
        }
    }

    //Four group of levels that will move per group
    public void OnRightArrow () {

        // Pages forward through four groups: 1 shows buttons 1 to 3, 2 shows 4 to 6, 3 shows 7 to
        // 9, and 4 shows 10 alone. Each branch toggles only the Image on a button and on its first
        // child, so the objects stay active and GameObject.Find keeps finding them. Example: from
        // group 2 the step gives 3, and passes i = 4 to 6 hide 4 to 6 and show 7 to 9.
        if(levelGroup == 4){
            levelGroup = 1;
        }
        else {
            levelGroup++;
        }

        //Level group 1, 2, 3, 4
        for (int i = 1; i <= 10; i++) {
            // Going from 4 back to 1, button 10 is hidden on each of the three passes; repeating
            // it has no further effect.
            if(levelGroup == 1 && i >= 1 && i <= 3) {
                GameObject.Find(10.ToString()).GetComponent<Image>().enabled = false;
                GameObject.Find(10.ToString()).transform.GetChild(0).GetComponent<Image>().enabled = false;
                GameObject.Find(i.ToString()).GetComponent<Image>().enabled = true;
                GameObject.Find(i.ToString()).transform.GetChild(0).GetComponent<Image>().enabled = true;
              
            }
            if(levelGroup == 2 && i >= 1 && i <= 3) {
                GameObject.Find(i.ToString()).GetComponent<Image>().enabled = false;
                GameObject.Find(i.ToString()).transform.GetChild(0).GetComponent<Image>().enabled = false;
                GameObject.Find((i + 3).ToString()).GetComponent<Image>().enabled = true;
                GameObject.Find((i + 3).ToString()).transform.GetChild(0).GetComponent<Image>().enabled = true;
            }
            if(levelGroup == 3 && i >= 4 && i <= 6) {
                GameObject.Find(i.ToString()).GetComponent<Image>().enabled = false;
                GameObject.Find(i.ToString()).transform.GetChild(0).GetComponent<Image>().enabled = false;
                GameObject.Find((i + 3).ToString()).GetComponent<Image>().enabled = true;
                GameObject.Find((i + 3).ToString()).transform.GetChild(0).GetComponent<Image>().enabled = true;
            }
            if(levelGroup == 4 && i >= 7 && i <= 9) {
                GameObject.Find(i.ToString()).GetComponent<Image>().enabled = false;
                GameObject.Find(i.ToString()).transform.GetChild(0).GetComponent<Image>().enabled = false;
                GameObject.Find(10.ToString()).GetComponent<Image>().enabled = true;
                GameObject.Find(10.ToString()).transform.GetChild(0).GetComponent<Image>().enabled = true;
            }
        }
    }

    public void OnLeftArrow () {

        // Mirrors OnRightArrow in reverse: each branch hides the group being left and shows the
        // new one. Example: from group 1 the wrap gives 4, and passes i = 3 down to 1 hide buttons
        // 1 to 3 and show 10.
        if(levelGroup == 1){
            levelGroup = 4;
        }
        else {
            levelGroup--;
        }

        for (int i = 10; i >= 1; i--) {
            if(levelGroup == 4 && i <= 3 && i >= 1) {
                GameObject.Find(i.ToString()).GetComponent<Image>().enabled = false;
                GameObject.Find(i.ToString()).transform.GetChild(0).GetComponent<Image>().enabled = false;
                GameObject.Find(10.ToString()).GetComponent<Image>().enabled = true;
                GameObject.Find(10.ToString()).transform.GetChild(0).GetComponent<Image>().enabled = true;
            }
            if(levelGroup == 3 && i <= 9 && i >= 7) {
                GameObject.Find(10.ToString()).GetComponent<Image>().enabled = false;
                GameObject.Find(10.ToString()).transform.GetChild(0).GetComponent<Image>().enabled = false;
                GameObject.Find(i.ToString()).GetComponent<Image>().enabled = true;
                GameObject.Find(i.ToString()).transform.GetChild(0).GetComponent<Image>().enabled = true;
            }
            if(levelGroup == 2 && i <= 6 && i >= 4) {
                GameObject.Find((i + 3).ToString()).GetComponent<Image>().enabled = false;
                GameObject.Find((i + 3).ToString()).transform.GetChild(0).GetComponent<Image>().enabled = false;
                GameObject.Find(i.ToString()).GetComponent<Image>().enabled = true;
                GameObject.Find(i.ToString()).transform.GetChild(0).GetComponent<Image>().enabled = true;
            }
            if(levelGroup == 1 && i <= 3 && i >= 1) {
                GameObject.Find((i + 3).ToString()).GetComponent<Image>().enabled = false;
                GameObject.Find((i + 3).ToString()).transform.GetChild(0).GetComponent<Image>().enabled = false;
                GameObject.Find(i.ToString()).GetComponent<Image>().enabled = true;
                GameObject.Find(i.ToString()).transform.GetChild(0).GetComponent<Image>().enabled = true;
            }
        }
    }

    //Select level
    public void SelectLevel (Button button) {

        // Acts only on an open level, whose first child is hidden; the button's name doubles as
        // its level number, so names must parse as integers. The pick becomes "LevelID" and gets
        // the _2 sprite while every other button of the ten is reset to _1, so at most one shows
        // as picked.
        if(GameObject.Find(button.name).transform.GetChild(0).gameObject.activeSelf == false) {
            PlayerPrefs.SetInt("LevelID", int.Parse(button.name));
            GameObject.Find(button.name).GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/LevelSelection/Level" + button.name + "_2");

            for (int i = 1; i <= 10; i++) {
                if(i != int.Parse(button.name)) {
                    GameObject.Find(i.ToString()).GetComponent<Image>().sprite = 
                    Resources.Load<Sprite>("2D/LevelSelection/Level" + i.ToString() + "_1");
                }
            }
        }
        else {
            //Pass
        }
    }
    //Back to home screen
    public void OnBack () {
        Application.LoadLevel(Application.loadedLevel - 1);
    }

    //On select level button clicked
    public void OnSelect () {

        // A player with no unlocked level and under 1000 cash goes one scene ahead, anyone else
        // two. "Cash" is stored as a string and parsed here, with "0" as the default when unset;
        // stored text that is not an integer makes int.Parse throw.
        if(PlayerPrefs.GetInt("UnlockedLevel") == 0 && int.Parse(PlayerPrefs.GetString("Cash", "0")) < 1000) {
            Application.LoadLevel(Application.loadedLevel + 1);
        } else {
            Application.LoadLevel(Application.loadedLevel + 2);
        }       
    }

    //Set cashbar text
    private void SetCash () {
        // The bar's first child holds the text; OnUnlock later reads this same text back as the
        // current balance.
        GameObject.Find("CashBar").transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetString("Cash", "0");
    }

    //On ok clicked the dialog will hide
    public void OnOK (GameObject lockedDialog) {
        Debug.Log("Test");
        // Hides the dialog passed in by the button event rather than the lockedDialog field, then
        // starts the same looping menu animations Start uses when no pointer is shown.
        lockedDialog.SetActive(false);

        iTween.PunchScale(GameObject.Find("Select"), iTween.Hash("x", -0.075, "y", -0.075, "delay", 1.0f, "time", 1, "looptype", "loop"));
        iTween.PunchScale(GameObject.Find("Back"), iTween.Hash("x", 0.075, "y", 0.075, "delay", 1.0f, "time", 1, "looptype", "loop"));
        iTween.PunchPosition(GameObject.Find("RightArrow"), iTween.Hash("x", -10, "time", 1, "delay", 1.5f, "looptype", "loop"));
        iTween.PunchPosition(GameObject.Find("LeftArrow"), iTween.Hash("x", 10, "time", 1, "delay", 1.5f, "looptype", "loop"));
    }

    //On not now clicked the dialog will also hide
    public void OnNotNow (GameObject unlockedDialog) {
        // Same as OnOK: hides the dialog given by the event and restarts the looping menu
        // animations.
        unlockedDialog.SetActive(false);

        iTween.PunchScale(GameObject.Find("Select"), iTween.Hash("x", -0.075, "y", -0.075, "delay", 1.0f, "time", 1, "looptype", "loop"));
        iTween.PunchScale(GameObject.Find("Back"), iTween.Hash("x", 0.075, "y", 0.075, "delay", 1.0f, "time", 1, "looptype", "loop"));
        iTween.PunchPosition(GameObject.Find("RightArrow"), iTween.Hash("x", -10, "time", 1, "delay", 1.5f, "looptype", "loop"));
        iTween.PunchPosition(GameObject.Find("LeftArrow"), iTween.Hash("x", 10, "time", 1, "delay", 1.5f, "looptype", "loop"));
    }

    //On unlock clicked the level will unlock
    public void OnUnlock () {

        // The dialog's children are read by position: an active child 2 adds one to
        // "UnlockedTruck", and the first child of child 3 holds the price text. The order of
        // children in the dialog must match these indices.
        if(unlockedDialog.transform.GetChild(2).gameObject.activeSelf) {
            //Truck number
            PlayerPrefs.SetInt("UnlockedTruck", PlayerPrefs.GetInt("UnlockedTruck") + 1);
        }

        // Children are hidden before the price is read below; a hidden object's Text can still be
        // read, so the subtraction is unaffected.
        unlockedDialog.GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/LevelSelection/Congrats");

        //Level unlocked level
        for(int i = 0; i < unlockedDialog.transform.childCount; i++) {
            unlockedDialog.transform.GetChild(i).gameObject.SetActive(false);
        }

        // Balance minus price, both parsed from UI text. Example: 5000 in the bar and 2000 on the
        // dialog leave 3000, which is shown and then stored as the new "Cash" string.
        GameObject.Find("CashBar").transform.GetChild(0).GetComponent<Text>().text = (int.Parse(GameObject.Find("CashBar").transform.GetChild(0).GetComponent<Text>().text) - 
            int.Parse(unlockedDialog.transform.GetChild(3).GetChild(0).GetComponent<Text>().text)).ToString();
        PlayerPrefs.SetString("Cash", GameObject.Find("CashBar").transform.GetChild(0).GetComponent<Text>().text);

        // The unlock itself is deferred: HideDialog raises the level count and redraws the buttons
        // after one second, so the Congrats sprite shows for that second.
        StartCoroutine(HideDialog(1.0f));

        iTween.PunchScale(GameObject.Find("Select"), iTween.Hash("x", -0.075, "y", -0.075, "delay", 1.0f, "time", 1, "looptype", "loop"));
        iTween.PunchScale(GameObject.Find("Back"), iTween.Hash("x", 0.075, "y", 0.075, "delay", 1.0f, "time", 1, "looptype", "loop"));
        iTween.PunchPosition(GameObject.Find("RightArrow"), iTween.Hash("x", -10, "time", 1, "delay", 1.5f, "looptype", "loop"));
        iTween.PunchPosition(GameObject.Find("LeftArrow"), iTween.Hash("x", 10, "time", 1, "delay", 1.5f, "looptype", "loop"));

        // Turning the object off and then on re-runs its enable-time behaviour, which restarts the
        // effect even if it was already on.
        particles.SetActive(false);
        particles.SetActive(true);
    }

    //Fuel to unlock the level
    private int FuelToUnlock (int levelID) {
        // Per-level table for levels 1 to 10; any other id falls to the default 0.
        switch (levelID) {
            case 1:
                return 1;
            case 2:
                return 2;
            case 3:
                return 3;
            case 4:
                return 10;
            case 5:
                return 15;
            case 6:
                return 15;
            case 7:
                return 20;
            case 8:
                return 25;
            case 9: 
                return 35;
            case 10:
                return 35;
            default :
                return 0;
        }
    }

    //Truck count to unlock the level
    private int TruckToUnlock (int levelID) {
        // Same level range and default of 0 as the table above; level 1 gives 1 and level 10 gives
        // 6.
        switch (levelID) {
            case 1:
                return 1;
            case 2:
                return 1;
            case 3:
                return 2;
            case 4:
                return 2;
            case 5:
                return 3;
            case 6:
                return 4;
            case 7:
                return 4;
            case 8:
                return 5;
            case 9: 
                return 6;
            case 10:
                return 6;
            default :
                return 0;
        }
    }

    /// <summary>
    /// Same layout as the two tables above; level 1 gives 1000, level 10 gives 35000, and any id
    /// outside 1 to 10 gives 0.
    /// </summary>
    private int CashToUnlock (int levelID) {
        switch (levelID) {
            case 1:
                 return 1000;
            case 2:
                return 2000;
            case 3:
                return 3000;
            case 4:
                return 10000;
            case 5:
                return 15000;
            case 6:
                return 15000;
            case 7:
                return 20000;
            case 8:
                return 25000;
            case 9: 
                return 35000;
            case 10:
                return 35000;
            default :
                return 0;
        }
    }


    private IEnumerator HideDialog (float waitTime) {
        yield return new WaitForSeconds (waitTime);
        unlockedDialog.SetActive(false);

        // Raises "UnlockedLevel" by one, then reopens buttons 1 through the new count: lower ones
        // get the _1 sprite and the newest gets _2, as in SelectLevel. Example: going from 2 to 3,
        // buttons 1 and 2 show _1 and button 3 shows _2.
        PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);

        for(int i = 1; i <= PlayerPrefs.GetInt("UnlockedLevel"); i++) {
            GameObject.Find(i.ToString()).transform.GetChild(0).gameObject.SetActive(false);

            if(i < PlayerPrefs.GetInt("UnlockedLevel")) {
                GameObject.Find(i.ToString()).GetComponent<Image>().sprite = 
                Resources.Load<Sprite>("2D/LevelSelection/Level" + i.ToString() + "_1");
            }
            else {
                GameObject.Find(PlayerPrefs.GetInt("UnlockedLevel").ToString()).GetComponent<Image>().sprite = 
                Resources.Load<Sprite>("2D/LevelSelection/Level" + PlayerPrefs.GetInt("UnlockedLevel").ToString() + "_2");
            }
        }

        //LevelID
        PlayerPrefs.SetInt("LevelID", PlayerPrefs.GetInt("UnlockedLevel"));

        // Restores the dialog's sprite and re-shows every child that OnUnlock hid, so the same
        // dialog is ready for the next unlock.
        unlockedDialog.GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/LevelSelection/Unlocked");

        for(int i = 0; i < unlockedDialog.transform.childCount; i++) {
            unlockedDialog.transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    //On ok clicked the dialog will hide
    public void OnOK () {
        // Parameterless overload that moves to the next scene by build index.
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    private IEnumerator WaitForCloudsCloseAnimation (float WaitTime) {
        // Waits the given seconds, then loads the previous scene by build index.
        yield return new WaitForSeconds (WaitTime);
        Application.LoadLevel(Application.loadedLevel - 1);
    }
}

/*
 * Drives the result screen shown after a level, reading the "GameOver" string saved by the
 * gameplay scene to pick the win or fail branch in Start. A win plays effects, may unlock the next
 * level, counts wins toward a rate-us prompt and shows ads while the "Ads" flag is 0. A fail swaps
 * the status image and hides Next. Button handlers load scenes or close the rate-us dialog, and
 * purchase results arrive through a static event that is subscribed only while this component is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {
    public AudioSource audioSource;
    public AudioClip levelCompleteClip;
    public AudioClip levelFailClip;
    public GameObject rateUsDialog;
    public GameObject particles;
    public GameObject removeAds;

    void OnEnable () {
        InAppConsoli.onPurchaseSuccessfullEvent += OnSuccess;
    }

    /// <summary>
    /// Removing the handler stops the static event from calling into this component after the scene
    /// unloads it.
    /// </summary>
    void OnDisable () {
        InAppConsoli.onPurchaseSuccessfullEvent -= OnSuccess;
    }

    void Awake () {
    }

    void Start () {
        iTween.PunchScale (GameObject.Find ("Next"), iTween.Hash ("x", 0.075, "y", 0.075, "delay", 1f, "time", 1, "looptype", "loop"));
        iTween.PunchScale (GameObject.Find ("MainMenu"), iTween.Hash ("x", 0.075, "y", 0.075, "delay", 1f, "time", 1, "looptype", "loop"));
        iTween.PunchScale (GameObject.Find ("Restart"), iTween.Hash ("x", 0.075, "y", 0.075, "delay", 1f, "time", 1, "looptype", "loop"));
        iTween.PunchScale (removeAds, iTween.Hash ("x", 0.1, "y", 0.1, "delay", 0f, "time", 1, "looptype", "loop"));
        GameStatus ();
    }

    void Update () {
        // This runs every frame, so a remove-ads purchase completed while this screen is open
        // hides the button at once.
        if (PlayerPrefs.GetInt ("Ads") == 1)
            if (removeAds.activeSelf == true)
                removeAds.SetActive (false);
    }

    void GameStatus () {
        if (PlayerPrefs.GetString ("GameOver").Contains ("LevelComplete")) {
            particles.SetActive (true);
            audioSource.PlayOneShot (levelCompleteClip);
            // The next level unlocks only when the level just cleared is the highest one unlocked,
            // so replaying an earlier level unlocks nothing, and level 10, the last, unlocks none.
            if (PlayerPrefs.GetInt ("LevelID") == PlayerPrefs.GetInt ("UnlockedLevel") && PlayerPrefs.GetInt ("LevelID") < 10)
                PlayerPrefs.SetInt ("UnlockedLevel", PlayerPrefs.GetInt ("UnlockedLevel") + 1);
            if (PlayerPrefs.GetInt ("LevelID") == 10)
                GameObject.Find ("Next").SetActive (false);
            // Win counter for the rate-us prompt. When it reaches 3, CallRateUs shows the dialog
            // and resets the counter to 0 unless the player has already reviewed; in that case it
            // keeps growing past 3 and the prompt never returns.
            if (PlayerPrefs.GetInt ("CallRU") == 0)
                PlayerPrefs.SetInt ("CallRU", 1);
            else
                PlayerPrefs.SetInt ("CallRU", PlayerPrefs.GetInt ("CallRU") + 1);
            if (PlayerPrefs.GetInt ("CallRU") == 3) {
                CallRateUs ();
                iTween.PunchPosition (GameObject.Find ("RateUs"), iTween.Hash ("y", 10, "delay", 1f, "time", 1, "looptype", "loop"));
            }
            if (PlayerPrefs.GetInt ("Ads") == 0) {
                ConsoliAds.Instance.ShowBanner (0);
                ConsoliAds.Instance.ShowInterstitial (2);
            }
        } else if (PlayerPrefs.GetString ("GameOver").Contains ("LevelFail")) {
            GameObject.Find ("LevelStatus").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("2D/GameOver/GameOver");
            audioSource.PlayOneShot (levelFailClip);
            GameObject.Find ("Next").SetActive (false);
            if (PlayerPrefs.GetInt ("Ads") == 0) {
                ConsoliAds.Instance.ShowBanner (0);
                ConsoliAds.Instance.ShowInterstitial (3);
            }
        }
    }

    public void OnHome () {
        Application.LoadLevel (2);
    }

    public void OnRestart () {
        // Goes back one build index, to the gameplay scene that loaded this one with
        // Application.loadedLevel + 1.
        Application.LoadLevel (Application.loadedLevel - 1);
    }

    public void OnNext () {
        Application.LoadLevel (1);
    }

    public void OnFeedback () {
        rateUsDialog.SetActive (false);
    }

    public void OnReview () {
        // Setting RateUs to 1 stops CallRateUs from opening the dialog again.
        PlayerPrefs.SetInt ("RateUs", 1);
        rateUsDialog.SetActive (false);
        Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.little.farmer");
    }

    public void OnCross () {
        rateUsDialog.SetActive (false);
    }

    void CallRateUs () {
        if (PlayerPrefs.GetInt ("RateUs") == 0) {
            rateUsDialog.SetActive (true);
            PlayerPrefs.SetInt ("CallRU", 0);
        }
    }
    public void OnRemoveAds (string name) {
        // Starts a store purchase for the given product id; any grant happens later in OnSuccess.
        IAPPlugin.BuyProduct (name);
    }

    /// <summary>
    /// Grants the product bought. Cash is kept as a string and parsed with int.Parse, so it must
    /// hold an integer, and every bundle except "thousandbucks" also turns ads off. Ids not listed
    /// are ignored.
    /// </summary>
    public void OnSuccess (string product) {
        Debug.Log ("PurchaseHandler.onSuccess: " + product);
        switch (product) {
            case "removeads":
                PlayerPrefs.SetInt ("Ads", 1);
                break;
            case "thousandbucks":
                PlayerPrefs.SetString ("Cash", (int.Parse (PlayerPrefs.GetString ("Cash", "0")) + 1000).ToString ());
                break;
            case "twentyfivehundredbucks":
                PlayerPrefs.SetString ("Cash", (int.Parse (PlayerPrefs.GetString ("Cash", "0")) + 2500).ToString ());
                PlayerPrefs.SetInt ("Ads", 1);
                break;
            case "sixthousandbucks":
                PlayerPrefs.SetString ("Cash", (int.Parse (PlayerPrefs.GetString ("Cash", "0")) + 6000).ToString ());
                PlayerPrefs.SetInt ("Ads", 1);
                break;
            case "unlockall":
                PlayerPrefs.SetInt ("UnlockedTruck", 5);
                PlayerPrefs.SetInt ("UnlockedLevel", 10);
                PlayerPrefs.SetInt ("Ads", 1);
                break;
        }
    }
}

/*
 * Drives the main menu scene. On Awake it shows the home banner and preloads a rewarded ad. It
 * also keeps the screen awake, copies the scene objects that the static push-notification handler
 * needs into static fields, and then registers that handler. Start sets looping iTween punches on
 * the menu objects and starts a self-restarting coroutine that steps the main character through
 * sixteen sprites. Pressing Escape opens the exit dialog, stops the button tweens and hands the
 * animation to the dialog character; OnNo reverses this. The PlayerPrefs keys "Ads" and "Cash" are
 * shared state, written by OnSuccess and OnCollect and read by Update.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour 
{
    public GameObject fruits1;

    public GameObject fruits2;

    public GameObject mainCharacter;

    public GameObject play;

    public GameObject moreApps;

    public GameObject faceBook;

    public GameObject googlePlus;

    /// <summary>
    /// Exit confirmation panel. Its active state decides which of the two character animation
    /// chains keeps running, and Update only sets it up when it is hidden.
    /// </summary>
    public GameObject exitDialog;

    public GameObject dialogCharacter;

    public GameObject yes;

    public GameObject no;

    public GameObject cloudsOpen;

    public GameObject cloudsClose;

    public GameObject canvas;

    /// <summary>
    /// When this is active and canvas is hidden, HandleNotification swaps the two. Once it is
    /// hidden, Update switches canvas back on every frame.
    /// </summary>
    public GameObject rewardGUI;

    public GameObject weekendBonus;

    /// <summary>
    /// Static copies of canvas, rewardGUI and weekendBonus for the static HandleNotification, which
    /// cannot read instance fields. They stay null until Awake has assigned them.
    /// </summary>
    public static GameObject staticCanvas;

    public static GameObject staticRewardGUI;

    public static GameObject staticWeekendBonus;

    /// <summary>
    /// Hidden by Update as soon as the "Ads" preference reads 1.
    /// </summary>
    public GameObject removeAds;

    /// <summary>
    /// Bonus amount from the last handled notification, typed object so TryGetValue can write into
    /// it directly. It starts as boxed 0, so OnCollect with no notification received adds nothing
    /// to Cash.
    /// </summary>
    public static object value = 0;

    private void OnEnable ()
    {
        // OnDisable removes this subscription again, so the static event holds no handler for a
        // disabled menu and purchases completed meanwhile are not applied here.
        InAppConsoli.onPurchaseSuccessfullEvent += OnSuccess;
    }

    private void OnDisable ()
    {
        InAppConsoli.onPurchaseSuccessfullEvent -= OnSuccess;
    }

    private void Awake ()
    {
        ConsoliAds.Instance.ShowBanner (BannerStatus.KAdMobAppHomeBanner);
        ConsoliAds.Instance.LoadRewarded (RewardedStatus.KAdRewardedAlways);

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // The statics are assigned before the handler is registered below, so a notification
        // delivered right after registration can reach the objects.
        staticCanvas = canvas;
        staticRewardGUI = rewardGUI;
        staticWeekendBonus = weekendBonus;

        PushNotifications.Register (HandleNotification);
    }

    // Use this for initialization
    void Start () 
    {
        // A wait of 0 makes the first sprite change happen right away; later steps use 0.1 s.
        StartCoroutine (MainCharacterAnimation (0.0f));
        // Paired objects get opposite signs so they punch in opposite directions. The loop type
        // repeats each punch until iTween.Stop, and the 1 s and 1.5 s delays stagger the buttons
        // after the fruit.
        iTween.PunchPosition (fruits1, iTween.Hash ("y", 10, "time", 1, "looptype", "loop"));
        iTween.PunchPosition (fruits2, iTween.Hash ("y", -10, "time", 1, "looptype", "loop"));
        iTween.PunchScale (play, iTween.Hash ("x", -0.075, "y", -0.075, "delay", 1f, "time", 1, "looptype", "loop"));
        iTween.PunchScale (moreApps, iTween.Hash ("x", 0.075, "y", 0.075, "delay", 1f, "time", 1, "looptype", "loop"));
        iTween.PunchPosition (faceBook, iTween.Hash ("y", 10, "time", 1, "delay", 1.5f, "looptype", "loop"));
        iTween.PunchPosition (googlePlus, iTween.Hash ("y", -10, "time", 1, "delay", 1.5f, "looptype", "loop"));
        iTween.PunchScale (removeAds, iTween.Hash ("x", 0.1, "y", 0.1, "delay", 0f, "time", 1, "looptype", "loop"));
    }

    private static void HandleNotification (string message, Dictionary<string, object> additionalData, bool isActive) 
    {
        // Acts only when isActive is false and the payload carries "bonusvalue". The ContainsKey
        // check means TryGetValue always finds the key, so value is never overwritten with null
        // here.
        if (!isActive && additionalData.ContainsKey ("bonusvalue")) 
        {
            additionalData.TryGetValue ("bonusvalue", out value);

            // If the reward panel is showing instead of the main canvas, the two are swapped so
            // the main canvas is visible again.
            if (staticRewardGUI.activeSelf && !staticCanvas.activeSelf)
            {
                staticRewardGUI.SetActive (false);
                staticCanvas.SetActive (true);
            }

            staticWeekendBonus.SetActive (true);
            // The panel's first child holds the amount label, which shows the value as received; a
            // payload of 500 shows "500".
            staticWeekendBonus.transform.GetChild (0).GetComponent<Text> ().text = value.ToString ();
        }
    }

    public void OnCollect ()
    {
        Debug.Log (value.ToString ());

        // Cash is kept as a decimal string. With Cash "1500" and a bonus of 250, the new string is
        // "1750". int.Parse throws if either text is not an integer, and then neither the save nor
        // the panel hide runs.
        PlayerPrefs.SetString ("Cash", (int.Parse (PlayerPrefs.GetString ("Cash", "0")) + int.Parse (value.ToString ())).ToString ());
        weekendBonus.SetActive (false);
    }

    public void OnPlay ()
    {
        // Loads the scene after this one in build order.
        Application.LoadLevel (Application.loadedLevel + 1);
    }

    public void OnMoreApps ()
    {
        Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Game+Works");
    }

    public void OnYes ()
    {
        Application.Quit ();
    }

    public void OnNo ()
    {
        // Hiding the dialog first matters: the dialog chain then ends at its next step, and the
        // main chain started below passes its own check.
        exitDialog.SetActive (false);

        // Restarts the four button tweens that Update stopped when the dialog opened. The fruit
        // and removeAds tweens were never stopped, so they are not restarted.
        iTween.PunchScale (play, iTween.Hash ("x", -0.075, "y", -0.075, "delay", 1f, "time", 1, "looptype", "loop"));
        iTween.PunchScale (moreApps, iTween.Hash ("x", 0.075, "y", 0.075, "delay", 1f, "time", 1, "looptype", "loop"));
        iTween.PunchPosition (faceBook, iTween.Hash ("y", 10, "time", 1, "delay", 1.5f, "looptype", "loop"));
        iTween.PunchPosition (googlePlus, iTween.Hash ("y", -10, "time", 1, "delay", 1.5f, "looptype", "loop"));

        StartCoroutine (MainCharacterAnimation (0.0f));
    }

    public void OnFacebook ()
    {
        Application.OpenURL ("https://www.facebook.com/Sample-Game-Works-000000000000000/");
    }

    public void OnGPlus ()
    {
        Application.OpenURL ("https://plus.google.com/b/000000000000000000000/000000000000000000000/about");
    }

    /// <summary>
    /// Each call returns at once if the exit dialog is open. Otherwise it finds the current sprite
    /// by the CharacterNN token in its name, waits waitTime, loads the next sprite from Resources
    /// and starts a fresh call with 0.1 s. Frames therefore advance every 0.1 s, and a full
    /// 16-frame cycle takes about 1.6 s. The dialog check comes before the wait, so opening the
    /// dialog stops the chain after at most one more frame. A sprite matching none of the names
    /// ends the chain.
    /// </summary>
    IEnumerator MainCharacterAnimation (float waitTime)
    {   
        if (!exitDialog.activeSelf)
        {
            if (mainCharacter.GetComponent<Image> ().sprite.name.Contains ("Character01"))
            {
                yield return new WaitForSeconds (waitTime);
                mainCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character02");

                StartCoroutine (MainCharacterAnimation (0.1f));
            }

            else if (mainCharacter.GetComponent<Image> ().sprite.name.Contains ("Character02"))
            {
                yield return new WaitForSeconds (waitTime);
                mainCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character03");

                StartCoroutine (MainCharacterAnimation (0.1f));
            }

            else if (mainCharacter.GetComponent<Image> ().sprite.name.Contains ("Character03"))
            {
                yield return new WaitForSeconds (waitTime);
                mainCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character04");

                StartCoroutine (MainCharacterAnimation (0.1f));
            }

            else if (mainCharacter.GetComponent<Image> ().sprite.name.Contains ("Character04"))
            {
                yield return new WaitForSeconds (waitTime);
                mainCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character05");

                StartCoroutine (MainCharacterAnimation (0.1f));
            }

            else if (mainCharacter.GetComponent<Image> ().sprite.name.Contains ("Character05"))
            {
                yield return new WaitForSeconds (waitTime);
                mainCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character06");

                StartCoroutine (MainCharacterAnimation (0.1f));
            }

            else if (mainCharacter.GetComponent<Image> ().sprite.name.Contains ("Character06"))
            {
                yield return new WaitForSeconds (waitTime);
                mainCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character07");

                StartCoroutine (MainCharacterAnimation (0.1f));
            }

            else if (mainCharacter.GetComponent<Image> ().sprite.name.Contains ("Character07"))
            {
                yield return new WaitForSeconds (waitTime);
                mainCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character08");

                StartCoroutine (MainCharacterAnimation (0.1f));
            }

            else if (mainCharacter.GetComponent<Image> ().sprite.name.Contains ("Character08"))
            {
                yield return new WaitForSeconds (waitTime);
                mainCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character09");

                StartCoroutine (MainCharacterAnimation (0.1f));
            }

            else if (mainCharacter.GetComponent<Image> ().sprite.name.Contains ("Character09"))
            {
                yield return new WaitForSeconds (waitTime);
                mainCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character10");

                StartCoroutine (MainCharacterAnimation (0.1f));
            }

            else if (mainCharacter.GetComponent<Image> ().sprite.name.Contains ("Character10"))
            {
                yield return new WaitForSeconds (waitTime);
                mainCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character11");

                StartCoroutine (MainCharacterAnimation (0.1f));
            }

            else if (mainCharacter.GetComponent<Image> ().sprite.name.Contains ("Character11"))
            {
                yield return new WaitForSeconds (waitTime);
                mainCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character12");

                StartCoroutine (MainCharacterAnimation (0.1f));
            }

            else if (mainCharacter.GetComponent<Image> ().sprite.name.Contains ("Character12"))
            {
                yield return new WaitForSeconds (waitTime);
                mainCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character13");

                StartCoroutine (MainCharacterAnimation (0.1f));
            }

            else if (mainCharacter.GetComponent<Image> ().sprite.name.Contains ("Character13"))
            {
                yield return new WaitForSeconds (waitTime);
                mainCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character14");

                StartCoroutine (MainCharacterAnimation (0.1f));
            }

            else if (mainCharacter.GetComponent<Image> ().sprite.name.Contains ("Character14"))
            {
                yield return new WaitForSeconds (waitTime);
                mainCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character15");

                StartCoroutine (MainCharacterAnimation (0.1f));
            }

            else if (mainCharacter.GetComponent<Image> ().sprite.name.Contains ("Character15"))
            {
                yield return new WaitForSeconds (waitTime);
                mainCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character16");

                StartCoroutine (MainCharacterAnimation (0.1f));
            }

            else if (mainCharacter.GetComponent<Image> ().sprite.name.Contains ("Character16"))
            {
                yield return new WaitForSeconds (waitTime);
                // Character16 wraps back to Character01, closing the cycle.
                mainCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character01");

                StartCoroutine (MainCharacterAnimation (0.1f));
            }
        }
    }

    /// <summary>
    /// Same sixteen-sprite cycle for the dialog character, but it runs only while the exit dialog
    /// is open. Closing the dialog in OnNo ends this chain at its next step.
    /// </summary>
    IEnumerator DialogCharacterAnimation (float waitTime)
    {
        if (exitDialog.activeSelf)
        {
            if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character01"))
            {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character02");

                StartCoroutine (DialogCharacterAnimation (0.1f));
            }

            else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character02"))
            {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character03");

                StartCoroutine (DialogCharacterAnimation (0.1f));
            }

            else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character03"))
            {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character04");

                StartCoroutine (DialogCharacterAnimation (0.1f));
            }

            else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character04"))
            {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character05");

                StartCoroutine (DialogCharacterAnimation (0.1f));
            }

            else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character05"))
            {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character06");

                StartCoroutine (DialogCharacterAnimation (0.1f));
            }

            else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character06"))
            {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character07");

                StartCoroutine (DialogCharacterAnimation (0.1f));
            }

            else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character07"))
            {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character08");

                StartCoroutine (DialogCharacterAnimation (0.1f));
            }

            else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character08"))
            {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character09");

                StartCoroutine (DialogCharacterAnimation (0.1f));
            }

            else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character09"))
            {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character10");

                StartCoroutine (DialogCharacterAnimation (0.1f));
            }

            else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character10"))
            {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character11");

                StartCoroutine (DialogCharacterAnimation (0.1f));
            }

            else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character11"))
            {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character12");

                StartCoroutine (DialogCharacterAnimation (0.1f));
            }

            else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character12"))
            {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character13");

                StartCoroutine (DialogCharacterAnimation (0.1f));
            }

            else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character13"))
            {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character14");

                StartCoroutine (DialogCharacterAnimation (0.1f));
            }

            else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character14"))
            {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character15");

                StartCoroutine (DialogCharacterAnimation (0.1f));
            }

            else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character15"))
            {
                yield return new WaitForSeconds (waitTime);
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character16");

                StartCoroutine (DialogCharacterAnimation (0.1f));
            }

            else if (dialogCharacter.GetComponent<Image> ().sprite.name.Contains ("Character16"))
            {
                yield return new WaitForSeconds (waitTime);
                // Wraps from the last frame back to the first.
                dialogCharacter.GetComponent<Image> ().sprite = Resources.Load <Sprite> ("2D/MainMenu/Character01");

                StartCoroutine (DialogCharacterAnimation (0.1f));
            }
        }
    }

    /// <summary>
    /// Turns on the Fading component of this object after WaitTime seconds.
    /// </summary>
    IEnumerator WaitForCloudsOpenAnimation (float WaitTime)
    {
        yield return new WaitForSeconds (WaitTime);
        gameObject.GetComponent<Fading> ().enabled = true;
    }

    /// <summary>
    /// Delayed form of OnPlay: it loads the next scene in build order after WaitTime seconds.
    /// </summary>
    IEnumerator WaitForCloudsCloseAnimation (float WaitTime)
    {
        yield return new WaitForSeconds (WaitTime);
        Application.LoadLevel (Application.loadedLevel + 1);
    }

    // Update is called once per frame
    void Update () 
    {
        // Polled every frame, so the button disappears right after OnSuccess sets "Ads" to 1.
        // GetInt returns 0 for a missing key, so the button stays visible until a qualifying
        // purchase.
        if (PlayerPrefs.GetInt ("Ads") == 1)
        {
            if (removeAds.activeSelf)
            {
                removeAds.SetActive (false);
            }
        }

        // Whenever the reward panel is hidden, the main canvas is forced back on, undoing the swap
        // made in HandleNotification.
        if (!rewardGUI.activeSelf)
        {
            if (!canvas.activeSelf)
            {
                canvas.SetActive (true);
            }
        }

        // GetKey is true on every frame the key is held. The activeSelf check below keeps the
        // dialog setup to the first such frame.
        if(Input.GetKey (KeyCode.Escape))
        {
            // "Ads" at 0 (or missing) means no ad-removing product has been bought, so the
            // back-button interstitial is requested.
            if(PlayerPrefs.GetInt ("Ads") == 0)
            {
                ConsoliAds.Instance.ShowInterstitial (InterstitialStatus.KAdInterBackButton);
            }

            if (!exitDialog.activeSelf)
            {
                exitDialog.SetActive (true);

                iTween.PunchScale (yes, iTween.Hash ("x", -0.075, "y", -0.075, "delay", 1f, "time", 1, "looptype", "loop"));
                iTween.PunchScale (no, iTween.Hash ("x", 0.075, "y", 0.075, "delay", 1f, "time", 1, "looptype", "loop"));

                // Stops the looping button punches so that only yes and no animate behind the
                // dialog. OnNo starts them again.
                iTween.Stop (play);
                iTween.Stop (moreApps);
                iTween.Stop (faceBook);
                iTween.Stop (googlePlus);

                // With the dialog now active, the main chain stops at its next step and this chain
                // takes over.
                StartCoroutine (DialogCharacterAnimation (0.0f));
            }
        }
    }

    public void OnRemoveAds (string name)
    {
        // Passes the store product id straight to the purchase plugin. Rewards are granted only in
        // OnSuccess, not here.
        IAPPlugin.BuyProduct (name);
    }

    public void OnRestore ()
    {
        // Asks the plugin to restore earlier purchases; nothing is granted by this method itself.
        IAPPlugin.RestorePurchases ();
    }

    /// <summary>
    /// Applies the reward for a completed product id, and ids not listed fall through the switch
    /// unchanged. Cash products read, parse, increase and rewrite the string: "sixthousandbucks"
    /// with Cash "500" stores "6500" and also sets "Ads" to 1, which hides removeAds on the next
    /// Update.
    /// </summary>
    public void OnSuccess (string product)
    {
        Debug.Log ("PurchaseHandler.onSuccess: " + product);

        switch (product)
        {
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
                // Unlock progress is set to fixed values rather than added to, so buying or
                // restoring again leaves them the same.
                PlayerPrefs.SetInt ("UnlockedTruck", 5);
                PlayerPrefs.SetInt ("UnlockedLevel", 10);
                PlayerPrefs.SetInt ("Ads", 1);
                break;
        }
    }
}

/*
 * Runs the store screen. Buttons start in-app purchases through IAPPlugin or a rewarded video
 * through ConsoliAds, and the callbacks write rewards into PlayerPrefs. Update polls PlayerPrefs
 * every frame to refresh the cash label and swap button sprites. The sprite names then act as
 * state: a "1" sprite means the button is offered, and a "2" sprite means it is spent or bought.
 * Cash is kept as a string and parsed to an int for each change.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class Store : MonoBehaviour
{
    public GameObject cloudsClose;
    /// <summary>
    /// Set by OnRewardedVideoLoaded and cleared in Update once the video button shows its ready
    /// sprite.
    /// </summary>
    bool rewardedVideoLoaded = false;
    public GameObject unlockAll;

    private void OnEnable()
    {
        InAppConsoli.onPurchaseSuccessfullEvent += OnSuccess;
        ConsoliAds.onRewardedVideoLoaded += OnRewardedVideoLoaded;
        ConsoliAds.onRewardedVideoCompleted += OnRewardedVideoComplete;
    }

    private void OnDisable()
    {
        InAppConsoli.onPurchaseSuccessfullEvent -= OnSuccess;
        ConsoliAds.onRewardedVideoLoaded -= OnRewardedVideoLoaded;
        ConsoliAds.onRewardedVideoCompleted -= OnRewardedVideoComplete;
    }

    void Awake()
    {
        // Starts loading the rewarded video that OnRewardedVideo later shows with the same
        // argument.
        ConsoliAds.Instance.LoadRewarded(5);
    }

    void Start()
    {
        iTween.PunchScale(GameObject.Find("MainMenu"), iTween.Hash("x", -0.075, "y", -0.075, "delay", 1f, "time", 1, "looptype", "loop"));
        iTween.PunchScale(GameObject.Find("Back"), iTween.Hash("x", 0.075, "y", 0.075, "delay", 1f, "time", 1, "looptype", "loop"));
    }

    void Update()
    {
        // These are the same three values an "unlockall" purchase writes in OnSuccess, so the
        // button then switches to its bought sprite.
        if (PlayerPrefs.GetInt("Ads") == 1 && PlayerPrefs.GetInt("UnlockedLevel") == 10 && PlayerPrefs.GetInt("UnlockedTruck") == 5)
        {
            if (unlockAll.GetComponent<Image>().sprite.name.Contains("UnlockAll1"))
            {
                unlockAll.GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/Store/UnlockAll2");
            }
        }

        SetCash();

        if (rewardedVideoLoaded == true)
        {
            rewardedVideoLoaded = false;
            GameObject.Find("RewardedVideo").GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/Store/RewardedVideo1");
        }
    }

    void SetCash()
    {
        GameObject.Find("CashBar").transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetString("Cash");
    }

    public void OnRewardedVideo()
    {
        // Works only while the ready sprite set by Update is shown; OnRewardedVideoComplete
        // replaces it, so each load allows one reward.
        if (GameObject.Find("RewardedVideo").GetComponent<Image>().sprite.name.Contains("RewardedVideo1"))
        {
            ConsoliAds.Instance.ShowRewardedVideo(5);
        }
    }

    public void OnThousandBucks(string name)
    {
        IAPPlugin.BuyProduct(name);
    }

    public void OnTwentyFiveHundredBucks(string name)
    {
        IAPPlugin.BuyProduct(name);
    }

    public void OnSixThousandBucks(string name)
    {
        IAPPlugin.BuyProduct(name);
    }

    public void OnUnlockAll(string name)
    {
        if (unlockAll.GetComponent<Image>().sprite.name.Contains("UnlockAll1"))
        {
            IAPPlugin.BuyProduct(name);
        }
    }

    public void OnMainMenu()
    {
        cloudsClose.SetActive(true);
        // Scene 0 loads after 1.5 seconds, leaving time for the cloud closing animation.
        StartCoroutine(WaitForCloudsCloseAnimation(1.5f));
    }

    public void OnBack()
    {
        Application.LoadLevel(Application.loadedLevel - 1);
    }

    public void OnRewardedVideoLoaded()
    {
        rewardedVideoLoaded = true;
    }

    public void OnRewardedVideoComplete()
    {
        GameObject.Find("RewardedVideo").GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/Store/RewardedVideo2");
        // A missing Cash key reads as "0", so the first reward stores "100".
        PlayerPrefs.SetString("Cash", (int.Parse(PlayerPrefs.GetString("Cash", "0")) + 100).ToString());
    }

    public void OnRewardedVideoFailure()
    {

    }

    public void OnRewardedVideoFailedToShow()
    {

    }

    IEnumerator WaitForCloudsCloseAnimation(float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        Application.LoadLevel(0);
    }

    public void OnSuccess(string product)
    {
        Debug.Log("PurchaseHandler.onSuccess: " + product);
        // Cash packs add 1000, 2500 or 6000, and the two larger packs also set Ads to 1. Unknown
        // product ids change nothing. For example, stored cash "500" plus "thousandbucks" stores
        // "1500".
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

/*
 * Steps a loading image through three sprites and then opens scene 6. Each run of the coroutine
 * checks the current sprite name, waits a second, swaps to the next sprite and starts itself
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

    public GameObject loading;

    private void Start () {
        StartCoroutine(LoadingAnimation(1.0f));
    }

    private IEnumerator LoadingAnimation (float waitTime) {
        
        if(loading.GetComponent<Image>().sprite.name.Contains("Loading1")) {
            yield return new WaitForSeconds(waitTime);
            loading.GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/Loading/Loading2");
            
            StartCoroutine(LoadingAnimation(1.0f));
        }
        else if(loading.GetComponent<Image>().sprite.name.Contains("Loading2")) {
            yield return new WaitForSeconds(waitTime);
            loading.GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/Loading/Loading3");
            
            StartCoroutine(LoadingAnimation(1.0f));
        }
        else if(loading.GetComponent<Image>().sprite.name.Contains("Loading3")) {
            // Reached with no further wait once Loading3 is set, so that sprite barely shows; a
            // sprite whose name matches none of the three stops the cycle.
            Application.LoadLevel(6);
        }
    }
}

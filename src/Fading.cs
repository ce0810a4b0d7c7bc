/*
 * Fades fadeImage from opaque to transparent after the scene starts, then deactivates it.
 */
using UnityEngine.UI;

using UnityEngine;
using System.Collections .Generic ;
using UnityEngine.SceneManagement;

public class Fading : MonoBehaviour {

	public Image fadeImage;
	private float fadeAlpha = 1;
	private float fadeSpeed = 1;

	void Start () {
		fadeImage.gameObject.SetActive (true);
	}

	void Update () 
	{
		if (fadeImage.color.a > 0) 
		{
			// With fadeAlpha starting at 1 and fadeSpeed 1, the fade lasts about one second.
			fadeAlpha -= Time.deltaTime * fadeSpeed;
			fadeImage.color = new Color (fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, fadeAlpha);
		} 
		else
		{
			fadeImage.gameObject.SetActive (false);
		}
	}
 }

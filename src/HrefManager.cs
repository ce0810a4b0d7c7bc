/*
 * Routes link clicks from the TextPic component on the same object to the browser. OnEnable
 * subscribes OnHrefClick to its onHrefClick event. A click opens the URL of the first
 * hyperLinkDetails entry whose name equals the clicked href. Unmatched names are only logged.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI.Extensions;
using System.Collections.Generic;

public class HrefManager : MonoBehaviour {

	public List<HyperLinkDetails> hyperLinkDetails = new List<HyperLinkDetails>(); 

	// The listener is added each time the object is switched on, as OnDisable removes it
	void OnEnable () 
	{
		this.gameObject.GetComponent<TextPic>().onHrefClick.AddListener(OnHrefClick);
	}

	void OnDisable()
	{
		this.gameObject.GetComponent<TextPic>().onHrefClick.RemoveListener(OnHrefClick);
	}

	void OnHrefClick(string hrefName)
	{
		Debug.Log("Click on the " + hrefName);
		
		for (int linkCount = 0; linkCount < hyperLinkDetails.Count; linkCount++) 
		{
			if(hyperLinkDetails[linkCount].hyperlinkName == hrefName)
			{	
				Application.OpenURL(hyperLinkDetails[linkCount].hyperlinkURL);
				break;
			}
		}
	}
}

[System.Serializable]
public class HyperLinkDetails
{
	public string hyperlinkName;
	public string hyperlinkURL;
}

/*
 * Keeps the loading panel up for one second on start, then activates playingPanel and hides the
 * object named "Panel - Loading"; a failed interstitial ad reloads scene 0.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class loadingScript : MonoBehaviour
{
	public GameObject playingPanel;
	
	public virtual void  Start()
	{
		StartCoroutine_Auto(ShowAds());
	}
	
	public virtual IEnumerator ShowAds()
	{
		GameObject loadingPanel = GameObject.Find("Panel - Loading");
		yield return new WaitForSeconds(1f);
		NGUITools.SetActive(playingPanel, true);
		NGUITools.SetActive(loadingPanel, false);
	}
	
	public virtual void  OnFailedToReceiveAdInterstitial()
	{
		Application.LoadLevel(0);
	}
	
	public virtual void  Main()
	{
	}
}

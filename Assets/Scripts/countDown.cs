/*
 * Runs a pre-race countdown on this object's UILabel while the game is frozen. Start sets
 * timeScale to 0 and records real time. Update then shows 2, 1 and Go! at 9, 10 and 11 real
 * seconds. SwitchGo restores time, clears the label after half a second and activates inGame.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class countDown : MonoBehaviour
{
	public float vTime;
	
	public bool SwitchOff;
	
	public GameObject inGame;
	
	public virtual void  Start()
	{
		Time.timeScale = 0f;
		vTime = Time.realtimeSinceStartup;
	}
	
	public virtual void  Update()
	{
		if (!SwitchOff)
		{
			// Timing uses real seconds since Start, as scaled time is paused.
			if (Time.realtimeSinceStartup - vTime > 9f && Time.realtimeSinceStartup - vTime < 10f)
			{
				Switch2();
			}
			
			if (Time.realtimeSinceStartup - vTime > 10f && Time.realtimeSinceStartup - vTime < 11f)
			{
				Switch1();
			}
			
			if (Time.realtimeSinceStartup - vTime > 11f)
			{
				StartCoroutine_Auto(SwitchGo());
			}
		}
	}
	
	public virtual void  Switch2()
	{
		Debug.Log("2");
		UILabel lbl = (UILabel) GetComponent(typeof(UILabel));
		lbl.text = "2";
	}
	
	public virtual void  Switch1()
	{
		Debug.Log("1");
		UILabel lbl = (UILabel) GetComponent(typeof(UILabel));
		lbl.text = "1";
	}
	
	public virtual IEnumerator SwitchGo()
	{
		Debug.Log("go");
		UILabel lbl = (UILabel) GetComponent(typeof(UILabel));
		lbl.text = "Go!";
		Time.timeScale = 1f;
		// WaitForSeconds counts scaled time, so this wait only elapses because timeScale was set
		// to 1 just above.
		yield return new WaitForSeconds(0.5f);
		lbl.text = string.Empty;
		SwitchOff = true;
		NGUITools.SetActive(inGame, true);
	}
	
	public virtual void  Main()
	{
	}
}

/*
 * Every frame, deactivates ThisObject once PlayerPrefs stores 1 under "Bought" plus CarNumber,
 * e.g. key Bought3 for car 3.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class pctMoney : MonoBehaviour
{
	public int CarNumber;
	
	public string boughtString;
	
	public GameObject ThisObject;
	
	public virtual void  Update()
	{
		boughtString = "Bought" + CarNumber.ToString();
		if (PlayerPrefs.GetInt(boughtString) == 1)
		{
			ThisObject.active = false;
		}
	}
	
	public virtual void  Main()
	{
	}
}

/*
 * Every frame, works out the player's race place from PosCounter.carPos values and shows it as an
 * ordinal on this object's UILabel. Update reads carPos from the player and five AI cars, starts
 * at first place and adds one place for each AI whose carPos is higher; UpdatePos then turns that
 * count into text.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class lblPosition : MonoBehaviour
{
	public GameObject Player;
	
	public GameObject AI1;
	
	public GameObject AI2;
	
	public GameObject AI3;
	
	public GameObject AI4;
	
	public GameObject AI5;
	
	public int PlayerPos;
	
	public int aiPos1;
	
	public int aiPos2;
	
	public int aiPos3;
	
	public int aiPos4;
	
	public int aiPos5;
	
	public int pCounter;
	
	public int carPos;
	
	public string pString;
	
	public lblPosition()
	{
		pCounter = 1;
	}
	
	public virtual void  Start()
	{
	}
	
	public virtual void  Update()
	{
		carPos = ((PosCounter) Player.GetComponent(typeof(PosCounter))).carPos;
		aiPos1 = ((PosCounter) AI1.GetComponent(typeof(PosCounter))).carPos;
		aiPos2 = ((PosCounter) AI2.GetComponent(typeof(PosCounter))).carPos;
		aiPos3 = ((PosCounter) AI3.GetComponent(typeof(PosCounter))).carPos;
		aiPos4 = ((PosCounter) AI4.GetComponent(typeof(PosCounter))).carPos;
		aiPos5 = ((PosCounter) AI5.GetComponent(typeof(PosCounter))).carPos;
		int[] aiPositions = new int[]{aiPos1, aiPos2, aiPos3, aiPos4, aiPos5};
		// Reset each frame so only this frame's positions count; for example, two AI ahead of the
		// player give 3, shown as 3rd.
		pCounter = 1;
		foreach (int c in aiPositions)
		{
			// Strictly greater, so an AI tied with the player does not push the player back a
			// place.
			if (c > carPos)
			{
				pCounter++;
			}
		}
		UpdatePos();
	}
	
	public virtual void  UpdatePos()
	{
		UILabel lbl = (UILabel) gameObject.GetComponent(typeof(UILabel));
		if (pCounter == 1)
		{
			pString = pCounter.ToString() + "st";
		}
		
		if (pCounter == 2)
		{
			pString = pCounter.ToString() + "nd";
		}
		
		if (pCounter == 3)
		{
			pString = pCounter.ToString() + "rd";
		}
		
		if (pCounter == 4 || pCounter == 5 || pCounter == 6)
		{
			pString = pCounter.ToString() + "th";
		}
		
		lbl.text = pString;
	}
	
	public virtual void  Main()
	{
	}
}

/*
 * On Start, reads FinalPosition from the CarGameScript on the Player-tagged object and writes it
 * with an English ordinal suffix to this object's UILabel.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class lblPlacement : MonoBehaviour
{
	public UILabel lbl;
	
	public int FinalPos;
	
	public int Money;
	
	public string ending;
	
	public lblPlacement()
	{
	}
	
	public virtual void  Start()
	{
		lbl = (UILabel) gameObject.GetComponent(typeof(UILabel));
		FinalPos = ((CarGameScript) GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(CarGameScript))).FinalPosition;
		workoutPos();
	}
	
	public virtual void  workoutPos()
	{
		if (FinalPos == 1)
		{
			ending = "st";
		}
		
		if (FinalPos == 2)
		{
			ending = "nd";
		}
		
		if (FinalPos == 3)
		{
			ending = "rd";
		}
		
		// Only places 1 to 6 set a suffix; any other place keeps whatever ending already holds.
		if (FinalPos == 4 || FinalPos == 5 || FinalPos == 6)
		{
			ending = "th";
		}
		
		lbl.text = FinalPos.ToString() + ending;
	}
	
	public virtual void  Main()
	{
	}
}

/*
 * Every frame, moves this marker to the slot of the car saved under the PlayerPrefs key "Selected"
 * and keeps its z. Cars 1 to 4 sit on an upper row, and cars 5 and 6 on a lower one.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class pctSelect : MonoBehaviour
{
	public int SelectedCar;
	
	public virtual void  Update()
	{
		// A value outside 1 to 6, such as 0 when the key is unset, leaves the position unchanged.
		SelectedCar = PlayerPrefs.GetInt("Selected");
		if (SelectedCar == 1)
		{
			transform.localPosition = new Vector3(-370, -160, transform.localPosition.z);
		}
		
		if (SelectedCar == 2)
		{
			transform.localPosition = new Vector3(-130, -160, transform.localPosition.z);
		}
		
		if (SelectedCar == 3)
		{
			transform.localPosition = new Vector3(110, -160, transform.localPosition.z);
		}
		
		if (SelectedCar == 4)
		{
			transform.localPosition = new Vector3(350, -160, transform.localPosition.z);
		}
		
		if (SelectedCar == 5)
		{
			transform.localPosition = new Vector3(-250, -390, transform.localPosition.z);
		}
		
		if (SelectedCar == 6)
		{
			transform.localPosition = new Vector3(245, -390, transform.localPosition.z);
		}
	}
	
	public virtual void  Main()
	{
	}
}

using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class pctSelect : MonoBehaviour
{
	public int SelectedCar;
	
	/// <summary>
	/// Polled every frame, so the highlight follows the "Selected" preference without a separate
	/// notification.
	/// </summary>
	public virtual void  Update()
	{
		SelectedCar = PlayerPrefs.GetInt("Selected");
		// Cars one to four share the upper row at y -160, and cars five and six sit on the lower
		// row at y -390. Any other value leaves the marker where it is.
		if (SelectedCar == 1)
		{
			Vector3 temp = transform.localPosition;
			temp.x = -370;
			transform.localPosition = temp;
			Vector3 temp_2 = transform.localPosition;
			temp_2.y = -160;
			transform.localPosition = temp_2;
		}
		
		if (SelectedCar == 2)
		{
			Vector3 temp_3 = transform.localPosition;
			temp_3.x = -130;
			transform.localPosition = temp_3;
			Vector3 temp_4 = transform.localPosition;
			temp_4.y = -160;
			transform.localPosition = temp_4;
		}
		
		if (SelectedCar == 3)
		{
			Vector3 temp_5 = transform.localPosition;
			temp_5.x = 110;
			transform.localPosition = temp_5;
			Vector3 temp_6 = transform.localPosition;
			temp_6.y = -160;
			transform.localPosition = temp_6;
		}
		
		if (SelectedCar == 4)
		{
			Vector3 temp_7 = transform.localPosition;
			temp_7.x = 350;
			transform.localPosition = temp_7;
			Vector3 temp_8 = transform.localPosition;
			temp_8.y = -160;
			transform.localPosition = temp_8;
		}
		
		if (SelectedCar == 5)
		{
			Vector3 temp_9 = transform.localPosition;
			temp_9.x = -250;
			transform.localPosition = temp_9;
			Vector3 temp_10 = transform.localPosition;
			temp_10.y = -390;
			transform.localPosition = temp_10;
		}
		
		if (SelectedCar == 6)
		{
			Vector3 temp_11 = transform.localPosition;
			temp_11.x = 245;
			transform.localPosition = temp_11;
			Vector3 temp_12 = transform.localPosition;
			temp_12.y = -390;
			transform.localPosition = temp_12;
		}
	}
	
	public virtual void  Main()
	{
	}
}

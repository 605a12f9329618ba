using System;
using UnityEngine;

[System.Serializable]
public class CarGameScript : MonoBehaviour 
{
	public int FinalPosition;
	
	public lblPosition positionLabel;
	public GameObject finishPanel;
	
	/// <summary>
	/// The finish line records the place shown at that moment and shows the panel with the
	/// placement and restart; checkpoints leave the race going.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag=="Finish")
		{
			FinalPosition=positionLabel.pCounter;
			NGUITools.SetActive(finishPanel,true);
		}
	}
}

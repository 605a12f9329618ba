using System;
using UnityEngine;

[System.Serializable]
public class PosCounter : MonoBehaviour 
{
	public int carPos;
	
	/// <summary>
	/// Each checkpoint passed raises carPos, so the car furthest round the track has the greatest.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other)
	{
		carPos++;
	}
}

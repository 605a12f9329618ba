using System;
using UnityEngine;

[System.Serializable]
public class CarControleScript : MonoBehaviour 
{
	public WheelCollider wheelRL;
	
	public bool braked=false;
	public float currentSpeed;
	public float topSpeed=150;
	public float maxReverseSpeed=50;
	
	public float maxTorque=50.0f;
	public float maxBrakeTorque=100;
	
	public float lowestSteerAtSpeed=50;
	public float lowSpeedSteerAngel=30;
	public float highSpeedSteerAngel=10;
	
	public virtual void FixedUpdate ()
	{
		// As AICarScript.Move: negative while the wheels turn backwards, which the wheels read
		// to reverse and slip.
		currentSpeed=6*wheelRL.radius*wheelRL.rpm*60/1000;
		currentSpeed=Mathf.Round(currentSpeed);
	}
}

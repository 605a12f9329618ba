/*
 * Controls one wheel of a touch-and-tilt car, sharing state and limits through a CarControleScript
 * on the root object. Each wheel's Update turns the touch count into that script's braked flag and
 * this wheel's acceleration sign. It then places and spins the visible wheel and loosens front
 * friction while reversing. FixedUpdate applies motor torque, tilt steering and the handbrake,
 * each only for wheel types that allow it. Friction stiffness read at Start is what slip settings
 * restore.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("CarPhys/Scripts/Wheel Script")]
public class WheelScriptAndroid : MonoBehaviour 
{
	public float acceleration=0.7f;
	public wheelTypes typeOfWheel;
	
	public bool handBreakable;
	public bool invertSteer;
	
	public Transform wheelTransform;
	
	private float speedFactor;
	private WheelCollider wheelCollider;
	private CarControleScript carScript;
	
	private float mySidewayFriction;
	private float myForwardFriction;
	
	private float slipSidewayFriction;
	private float slipForwardFriction;
	
	public virtual void Start () 
	{
		wheelCollider=(WheelCollider)this.gameObject.GetComponent(typeof(WheelCollider));
		carScript=(CarControleScript)transform.root.gameObject.GetComponent("CarControleScript");
		
		SetValues();
	}
	
	public virtual void SetValues()
	{
		// Caches the authored stiffness for later restoring, so it must run after Start fetches
		// wheelCollider.
		myForwardFriction=wheelCollider.forwardFriction.stiffness;
		mySidewayFriction=wheelCollider.sidewaysFriction.stiffness;
		
		slipForwardFriction=0.05f;
		slipSidewayFriction=0.085f;
	}
	
	public virtual void Update () 
	{
		// Two touches brake until speed drops below 1, then switch to reverse and clear braked. No
		// touches restore forward drive. One or three or more touches leave both values as they
		// were.
		if(Input.touchCount==2)
		{
			carScript.braked=true;
			if(carScript.currentSpeed<1)
			{
				acceleration=-0.7f;
				carScript.braked=false;
			}
		}
			
		if(Input.touchCount==0)
		{
			carScript.braked=false;
			acceleration=0.7f;
		}

		
		WheelPosition();
		ReverseSlip();
		
		// rpm/60*360 is degrees per second, so 120 rpm spins the mesh 720 degrees per second.
		wheelTransform.Rotate((wheelCollider.rpm/60*360)*Time.deltaTime,0,0);
			
		if(typeOfWheel==wheelTypes.Steer || typeOfWheel==wheelTypes.SteerAndMotor)
		{
			Vector3 wheelAngles=wheelTransform.localEulerAngles;
			wheelAngles.y= wheelCollider.steerAngle - wheelTransform.localEulerAngles.z;
			wheelTransform.localEulerAngles=wheelAngles;
		}

	}
	
	public virtual void FixedUpdate ()
	{
		if(typeOfWheel==wheelTypes.Motor || typeOfWheel==wheelTypes.SteerAndMotor)
			TorqueControle();
			
		if(typeOfWheel==wheelTypes.Steer || typeOfWheel==wheelTypes.SteerAndMotor)
			SteerControle();
		
		if(handBreakable)
			HandBrake();
	}
	
	public virtual void WheelPosition()
	{
		RaycastHit hit;
		Vector3 wheelPosition;
		
		// Within radius plus suspension of ground, the wheel centre sits one radius above the hit
		// point; otherwise it hangs at full suspension travel.
		if(Physics.Raycast(transform.position,-transform.up,out hit,wheelCollider.radius+wheelCollider.suspensionDistance))
		{
			wheelPosition=hit.point+transform.up*wheelCollider.radius;
		}
		else
		{
			wheelPosition=transform.position-transform.up*wheelCollider.suspensionDistance;
		}
	
		wheelTransform.position=wheelPosition;
	}
	
	public virtual void SteerControle()
	{
		// Lerp clamps the factor at 1, so at or above lowestSteerAtSpeed the angle is
		// highSpeedSteerAngel. With that speed at 50, velocity 25 and angles 20 and 5, the angle
		// is 12.5, then scaled by tilt.
		speedFactor=transform.parent.root.rigidbody.velocity.magnitude /carScript.lowestSteerAtSpeed;
			
		float steerAngle=Mathf.Lerp(carScript.lowSpeedSteerAngel,carScript.highSpeedSteerAngel,speedFactor);
		
		if(invertSteer)
			steerAngle*=-Input.acceleration.x;
		else
			steerAngle*=Input.acceleration.x;
		
		wheelCollider.steerAngle=steerAngle;
	}

	public virtual void TorqueControle()
	{
		// acceleration's sign sets direction, so reverse torque stops once speed reaches
		// -maxReverseSpeed.
		if(carScript.currentSpeed<carScript.topSpeed && carScript.currentSpeed>-carScript.maxReverseSpeed && carScript.braked==false)
			wheelCollider.motorTorque=carScript.maxTorque*acceleration;
		else
			wheelCollider.motorTorque=0;
	}
	
	public virtual void HandBrake()
	{
		if(carScript.braked)
		{
			// Between 0 and 1 rear stiffness is left unchanged.
			if(carScript.currentSpeed>1)SetRearSlip(slipForwardFriction,slipSidewayFriction);
			else if(carScript.currentSpeed<0)SetRearSlip(1,1);
			
			int sidewaysStiffness=300;
			WheelFrictionCurve sidewaysCurve=wheelCollider.sidewaysFriction;
			sidewaysCurve.extremumValue=sidewaysStiffness;
			wheelCollider.sidewaysFriction=sidewaysCurve;
			
			wheelCollider.brakeTorque=carScript.maxBrakeTorque;
			wheelCollider.motorTorque=0;
		}
		else
		{
			int sidewaysStiffnessR=10000;
			WheelFrictionCurve sidewaysCurveR=wheelCollider.sidewaysFriction;
			sidewaysCurveR.extremumValue=sidewaysStiffnessR;
			wheelCollider.sidewaysFriction=sidewaysCurveR;
			
			wheelCollider.brakeTorque=0;
			
			SetRearSlip(myForwardFriction,mySidewayFriction);
		}
	}
	
	public virtual void ReverseSlip()
	{
		// Only reversing gives front wheels the slip stiffness.
		if(carScript.currentSpeed<0)
		{
			SetFrontSlip(slipForwardFriction,slipSidewayFriction);
		}
		else
		{
			SetFrontSlip(myForwardFriction,mySidewayFriction);
	
		}
	}
	public virtual void SetRearSlip(float currentForwardFriction,float currentSidewayFriction)
	{
		// && binds before ||, so Motor wheels always take the values and SteerAndMotor wheels only
		// while not braked.
		if(typeOfWheel==wheelTypes.Motor || typeOfWheel==wheelTypes.SteerAndMotor && carScript.braked==false)
		{
			WheelFrictionCurve forwardCurve=wheelCollider.forwardFriction;
			forwardCurve.stiffness=currentForwardFriction;
			wheelCollider.forwardFriction=forwardCurve;
			
			WheelFrictionCurve sidewaysCurve=wheelCollider.sidewaysFriction;
			sidewaysCurve.stiffness=currentSidewayFriction;
			wheelCollider.sidewaysFriction=sidewaysCurve;
		}
	}
	
	public virtual void SetFrontSlip(float currentForwardFriction,float currentSidewayFriction)
	{
		if(typeOfWheel==wheelTypes.Steer || typeOfWheel==wheelTypes.SteerAndMotor && carScript.braked==false)
		{
			WheelFrictionCurve forwardCurve=wheelCollider.forwardFriction;
			forwardCurve.stiffness=currentForwardFriction;
			wheelCollider.forwardFriction=forwardCurve;
			
			WheelFrictionCurve sidewaysCurve=wheelCollider.sidewaysFriction;
			sidewaysCurve.stiffness=currentSidewayFriction;
			wheelCollider.sidewaysFriction=sidewaysCurve;
		}
	}
}

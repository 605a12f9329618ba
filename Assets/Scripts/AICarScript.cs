/*
 * Drives a car around a loop of waypoints. Start sets the rigidbody's center of mass and collects
 * every child Transform of pathGroup into path. Each Update steers the front wheels toward the
 * current waypoint and moves to the next one once close enough. When isControll is set, it also
 * drives or brakes the rear wheels, then swaps the brake-light material. It sets the engine pitch
 * from currentSpeed, which only Move writes.
 */
using System;
using UnityEngine;

[System.Serializable]
[AddComponentMenu("CarPhys/AIScripts/AICarScript")]
public class AICarScript : MonoBehaviour 
{
	public Vector3 centerOfMass;
	
	public UnityScript.Lang.Array path;
	public Transform pathGroup;
	
	public float maxSteer=15.0f;
	
	public WheelCollider wheelFL;
	public WheelCollider wheelFR;
	public WheelCollider wheelRL;
	public WheelCollider wheelRR;
	
	public int currentPathObj=0;
	public float distFromPath=20;
	
	public float maxTorque=50.0f;
	
	public float currentSpeed;
	public float topSpeed=150;
	
	public float decellarationSpeed=10.0f;
	public Renderer breakingMesh;
	public Material idleBreakLight;
	public Material activeBreakLight;
	
	public bool isBreaking=false;
	
	public bool inSector=false;
	public bool isControll=false;
	
	public int[] gearRatio;
	
	public virtual void Start ()
	{
		rigidbody.centerOfMass=centerOfMass;
		
		GetPath();
	}
	public virtual void GetPath()
	{
		// GetComponentsInChildren also returns pathGroup's own Transform, which is no waypoint.
		Component[] waypoints=pathGroup.GetComponentsInChildren(typeof(Transform));
		path=new UnityScript.Lang.Array();
		
		foreach(Transform x in waypoints)
		{
			if(x!=pathGroup)path.Add(x);
		}
	}

	
	public virtual void EngineSound()
	{
		int i;
		// Finds the first gear threshold above currentSpeed, stopping at the last index. For
		// {40,80,120} at speed 60: i=1, min 40, max 80, pitch (60-40)/(80-40)+1 = 1.5, so pitch
		// climbs from 1 toward 2 within each gear.
		for(i=0;i<gearRatio.Length-1;i++)
		{
			if(gearRatio[i]>currentSpeed)break;
		}
		
		float gearMinValue=0;
		float gearMaxValue=0;
		float enginePitch;
		
		if(i==0)gearMinValue=0; else gearMinValue=gearRatio[i-1];
		
		if(gearRatio.Length>0)gearMaxValue=gearRatio[i];
		else gearMaxValue=0;
		
		enginePitch=(currentSpeed-gearMinValue)/(gearMaxValue-gearMinValue)+1;
		
		audio.pitch=enginePitch;
	}
	
	public virtual void Update () 
	{
		GetSteer();
		if(isControll)Move();
		BreakingEffect();
		EngineSound();

	}
	public virtual void FixedUpdate ()
	{
		
	}
	
	public virtual void GetSteer()
	{
		Transform waypoint=path[currentPathObj] as Transform;
		
		Vector3 relativeWaypointPos=transform.InverseTransformPoint(waypoint.position);
		
		// x/magnitude is the sine of the local angle to the waypoint, so steering spans -maxSteer
		// to maxSteer; a waypoint straight to the right gives the full maxSteer.
		float newSteer=maxSteer*(relativeWaypointPos.x/relativeWaypointPos.magnitude);
		
		wheelFL.steerAngle=newSteer;
		wheelFR.steerAngle=newSteer;
		
		
		if( relativeWaypointPos.magnitude<=distFromPath )
			currentPathObj+=1;
			
		// Wrapping to 0 makes the path a closed loop.
		if(currentPathObj>=path.length)currentPathObj=0;
		
	}
	
	public virtual void Move()
	{
		// Speed comes from the rear-left wheel alone: radius 0.4 at 500 rpm gives
		// 6*0.4*500*60/1000 = 72.
		currentSpeed=6*wheelRL.radius*wheelRL.rpm*60/1000;
		currentSpeed=Mathf.Round(currentSpeed);
		
		// While inSector is true neither branch runs, so the rear wheels keep whatever torques
		// they last had.
		if(currentSpeed<=topSpeed && inSector==false)
		{
			wheelRL.motorTorque=maxTorque;
			wheelRR.motorTorque=maxTorque;
			
			wheelRL.brakeTorque=0;
			wheelRR.brakeTorque=0;
		}
		else if(inSector==false)
		{
			wheelRL.motorTorque=0;
			wheelRR.motorTorque=0;
			
			wheelRL.brakeTorque=decellarationSpeed;
			wheelRR.brakeTorque=decellarationSpeed;
		}
	}
	
	public virtual void BreakingEffect()
	{
		if(isBreaking)
		{
			if(breakingMesh!=null)
				breakingMesh.material=activeBreakLight;
		}
		else
		{
			if(breakingMesh!=null)
				breakingMesh.material=idleBreakLight;
		}
	}
}

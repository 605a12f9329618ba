/*
 * Checks AICarScript on a hand-built car whose path group sits at (0,0,30), so its two waypoints
 * lie at (0,0,30) and (30,0,0) in world space. One test moves the car to switch waypoints and
 * reads steering and engine pitch; the other sets wheel speed and flags and reads rear torque,
 * brake torque and the brake-light material.
 */
using UnityEngine;
using Xunit;

public class AICarTests : SceneTest
{
	private readonly GameObject car;
	private readonly AICarScript ai;
	private readonly WheelCollider front, rearLeft, rearRight;
	private readonly Transform group, first, waypoint;

	public AICarTests()
	{
		car = new GameObject("AI");
		group = new GameObject("Path").transform;
		group.position = new Vector3(0, 0, 30);
		first = Child("First", group.gameObject).transform;
		waypoint = Child("Waypoint", group.gameObject).transform;
		waypoint.localPosition = new Vector3(30, 0, -30);
		car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>();
		car.AddComponent<Renderer>();
		front = Child("FL", car).AddComponent<WheelCollider>();
		rearLeft = Child("RL", car).AddComponent<WheelCollider>();
		rearRight = Child("RR", car).AddComponent<WheelCollider>();
		ai = car.AddComponent<AICarScript>();
		ai.pathGroup = group;
		ai.distFromPath = 5;
		ai.gearRatio = new[] { 50, 100 };
		// One collider fills both front slots, so steerAngle reads what the script set on either.
		ai.wheelFL = ai.wheelFR = front;
		ai.wheelRL = rearLeft;
		ai.wheelRR = rearRight;
		ai.breakingMesh = (Renderer)car.GetComponent(typeof(Renderer));
		ai.idleBreakLight = new Material();
		ai.activeBreakLight = new Material();
	}

	[Fact]
	public void FollowsTheWaypointsAndLoops()
	{
		// The car at the origin is 30 from the first waypoint, beyond distFromPath 5, and that
		// waypoint lies straight ahead.
		ai.currentSpeed = 75;
		Engine.Step(0.1f);
		Assert.Equal(new object[] { first, waypoint }, ai.path.ToArray());
		Assert.Equal(0, front.steerAngle);
		Assert.Equal(0, ai.currentPathObj);
		Assert.Equal(1.5f, ((AudioSource)car.GetComponent(typeof(AudioSource))).pitch);

		// 3 from the first waypoint, within distFromPath 5, so the target moves to 1.
		car.transform.position = new Vector3(0, 0, 27);
		Engine.Step(0.1f);
		Assert.Equal(1, ai.currentPathObj);

		// 2 from the last waypoint, so the target wraps to 0, which lies far off to one side:
		// steer at maxSteer.
		car.transform.position = new Vector3(28, 0, 0);
		Engine.Step(0.1f);
		Assert.Equal(ai.maxSteer, front.steerAngle);
		Assert.Equal(0, ai.currentPathObj);

		ai.currentSpeed = 120;
		Engine.Step(0.1f);
		Assert.Equal(2.4f, ((AudioSource)car.GetComponent(typeof(AudioSource))).pitch);
	}

	[Fact]
	public void DrivesBelowTopSpeedBrakesAboveItAndHoldsInSector()
	{
		ai.isControll = true;
		// 6 × 0.4 × 500 × 60 / 1000 = 72, below the default topSpeed, so full torque and the
		// preset brake torque of 5 cleared.
		rearLeft.radius = 0.4f;
		rearLeft.rpm = 500;
		rearRight.brakeTorque = 5;
		Engine.Step(0.1f);
		Assert.Equal(72, ai.currentSpeed);
		Assert.Equal((ai.maxTorque, 0f), (rearRight.motorTorque, rearRight.brakeTorque));
		Assert.Same(ai.idleBreakLight, ai.breakingMesh.material);

		// 72 is now above topSpeed, so drive stops and decellarationSpeed brakes.
		ai.topSpeed = 60;
		ai.isBreaking = true;
		Engine.Step(0.1f);
		Assert.Equal((0f, ai.decellarationSpeed), (rearLeft.motorTorque, rearLeft.brakeTorque));
		Assert.Same(ai.activeBreakLight, ai.breakingMesh.material);

		// Back under topSpeed, inSector alone still keeps the brake on.
		ai.topSpeed = 150;
		ai.inSector = true;
		Engine.Step(0.1f);
		Assert.Equal((0f, ai.decellarationSpeed), (rearLeft.motorTorque, rearLeft.brakeTorque));
	}
}

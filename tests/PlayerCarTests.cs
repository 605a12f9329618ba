/*
 * Checks WheelScriptAndroid and CarControleScript on a car with one steering front wheel and one
 * driving rear wheel carrying the handbrake, both of radius 0.4 and 0.5 above the body. Tests set
 * tilt, touches, wheel rpm and body velocity, step frames, and read torque, steer angle, friction
 * stiffness and the front mesh's place and spin.
 */
using UnityEngine;
using Xunit;

public class PlayerCarTests : SceneTest
{
	private readonly GameObject car;
	private readonly CarControleScript control;
	private readonly WheelCollider front, rear;
	private readonly WheelScriptAndroid frontScript;
	private readonly Transform frontMesh;

	public PlayerCarTests()
	{
		car = new GameObject("Player");
		// A root object, so its position is in world space, apart from the car.
		frontMesh = new GameObject("FL mesh").transform;
		control = car.AddComponent<CarControleScript>();
		car.AddComponent<Rigidbody>();
		front = Wheel("FL", wheelTypes.Steer, frontMesh);
		frontScript = (WheelScriptAndroid)front.GetComponent(typeof(WheelScriptAndroid));
		rear = Wheel("RL", wheelTypes.Motor, new GameObject("RL mesh").transform);
		((WheelScriptAndroid)rear.GetComponent(typeof(WheelScriptAndroid))).handBreakable = true;
		control.wheelRL = rear;
	}

	private WheelCollider Wheel(string name, wheelTypes type, Transform mesh)
	{
		GameObject wheel = Child(name, car);
		wheel.transform.localPosition = new Vector3(0, 0.5f, 0);
		var collider = wheel.AddComponent<WheelCollider>();
		collider.radius = 0.4f;
		collider.suspensionDistance = 0.2f;
		collider.forwardFriction.stiffness = collider.sidewaysFriction.stiffness = 1;
		var script = wheel.AddComponent<WheelScriptAndroid>();
		script.typeOfWheel = type;
		script.wheelTransform = mesh;
		return collider;
	}

	[Fact]
	public void DrivesForwardAndSteersByTilt()
	{
		Input.acceleration = new Vector3(0.5f, 0, 0);
		control.rigidbody.velocity = new Vector3(25, 0, 0);
		Engine.Step(0.1f);
		// Forward drive is 0.7 of maxTorque; tilt 0.5 at velocity 25 steers 10.
		Assert.Equal(control.maxTorque * 0.7f, rear.motorTorque);
		Assert.Equal(10, front.steerAngle, 4);

		frontScript.invertSteer = true;
		Engine.Step(0.1f);
		Assert.Equal(-10, front.steerAngle, 4);
	}

	[Fact]
	public void TwoTouchesBrakeAtSpeedAndReverseWhenStill()
	{
		// 500 rpm gives a speed of 72, so two touches brake rather than reverse.
		rear.rpm = 500;
		Input.touchCount = 2;
		Engine.Step(0.1f);
		Engine.Step(0.1f);
		Assert.True(control.braked);
		Assert.Equal((control.maxBrakeTorque, 0f), (rear.brakeTorque, rear.motorTorque));
		Assert.Equal((0.05f, 0.085f), (rear.forwardFriction.stiffness, rear.sidewaysFriction.stiffness));

		// A still wheel gives speed 0, so two touches now reverse and the rear grip returns to 1.
		rear.rpm = 0;
		Engine.Step(0.1f);
		Engine.Step(0.1f);
		Assert.False(control.braked);
		Assert.Equal(-control.maxTorque * 0.7f, rear.motorTorque);
		Assert.Equal(1, rear.forwardFriction.stiffness);

		// −100 rpm gives −14.4, rounded to −14; rolling back cuts the front wheel's grip too.
		rear.rpm = -100;
		Engine.Step(0.1f);
		Assert.Equal((0.05f, 0.085f), (front.forwardFriction.stiffness, front.sidewaysFriction.stiffness));

		Input.touchCount = 0;
		Engine.Step(0.1f);
		Engine.Step(0.1f);
		Assert.Equal(control.maxTorque * 0.7f, rear.motorTorque);
	}

	[Fact]
	public void WheelMeshSitsOnTheGroundAndSpins()
	{
		// 60 rpm is one turn a second, so 0.5 s turns the mesh 180°; on the ground at y = 0 its
		// centre sits one radius up, 0.4.
		front.rpm = 60;
		Engine.Step(0.5f);
		Assert.Equal(0.4f, frontMesh.position.y, 4);
		Assert.Equal(180, frontMesh.localEulerAngles.x, 4);

		// The wheel is now at 1.5; the expected 1.3 is that less the 0.2 suspension distance.
		car.transform.position = new Vector3(0, 1, 0);
		Engine.Step(0.5f);
		Assert.Equal(1.3f, frontMesh.position.y, 4);
	}
}

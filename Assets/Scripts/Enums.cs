/*
 * Serializable enums for terrain features, jump movement transfer and wheel roles; wheelType and
 * wheelTypes share the same four members.
 */
using System;

[Serializable]
public enum FeatureType
{
	Mountains,

	Hills,

	Plateaus,
}

[Serializable]
public enum MovementTransferOnJump
{
	None,

	InitTransfer,

	PermaTransfer,

	PermaLocked,
}

[Serializable]
public enum wheelType
{
	Steer,

	SteerAndMotor,

	Motor,

	JustAWheel,
}

[Serializable]
public enum wheelTypes
{
	Steer,

	SteerAndMotor,

	Motor,

	JustAWheel,
}

/*
 * Drives an AI car straight ahead. On every frame it sets drag from speed, estimates engine rpm
 * from the front wheels, updates CurrentGear, and applies a fixed torque of 50 with zero steering.
 */
using System;

[Serializable]
public class enemyCarScript : UnityEngine.MonoBehaviour
{
	public UnityEngine.WheelCollider FrontLeftWheel;
	public UnityEngine.WheelCollider FrontRightWheel;
	public float[] GearRatio;
	public int CurrentGear;
	public float EngineTorque;
	public float MaxEngineRPM;
	public float MinEngineRPM;
	private float EngineRPM;
	public float mySteering;
	public enemyCarScript()
	{
		EngineTorque = 600f;
		MaxEngineRPM = 3000f;
		MinEngineRPM = 1000f;
	}

	private void Start()
	{
		UnityEngine.Vector3 centerOfMass = rigidbody.centerOfMass;
		centerOfMass.y = 1f;
		rigidbody.centerOfMass = centerOfMass;
	}

	private void Update()
	{
		rigidbody.drag = rigidbody.velocity.magnitude / 250f;
		// Mean front-wheel rpm times 4, so wheels at 700 and 800 give 3000.
		EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2f * 4f;
		ShiftGears();
		FrontLeftWheel.motorTorque = 50f;
		FrontRightWheel.motorTorque = 50f;
		mySteering = 0f;
		FrontLeftWheel.steerAngle = mySteering;
		FrontRightWheel.steerAngle = mySteering;
	}

	private void ShiftGears()
	{
		int appropriateGear;
		// At or above MaxEngineRPM, picks the lowest gear whose ratio keeps left-wheel rpm times
		// ratio under the maximum; if no gear does, CurrentGear stays.
		if (!(EngineRPM < MaxEngineRPM))
		{
			appropriateGear = CurrentGear;
			for (int i = 0; i < GearRatio.Length; i++)
			{
				if (!(FrontLeftWheel.rpm * GearRatio[i] >= MaxEngineRPM))
				{
					appropriateGear = i;
					break;
				}
			}
			CurrentGear = appropriateGear;
		}
		if (!(EngineRPM > MinEngineRPM))
		{
			appropriateGear = CurrentGear;
			for (int j = GearRatio.Length - 1; j >= 0; j--)
			{
				if (!(FrontLeftWheel.rpm * GearRatio[j] <= MinEngineRPM))
				{
					appropriateGear = j;
					break;
				}
			}
			CurrentGear = appropriateGear;
		}
	}
}

/*
 * Keeps a visible wheel mesh matched to its WheelCollider on every frame while gamePlay.isGameOver
 * is 1. It sets the mesh on the ground below the collider, turns it by steer angle and accumulated
 * spin, and spawns SlipPrefab at the contact point whenever sideways slip is large.
 */
using System;
using UnityEngine;

[Serializable]
public class WheelAlignment_Script : MonoBehaviour
{
	public WheelCollider CorrespondingCollider;
	public GameObject SlipPrefab;
	private float RotationValue;
	private void Update()
	{
		if (gamePlay.isGameOver == 1)
		{
			RaycastHit raycastHit;
			Vector3 wheelCenter = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
			// With no ground within suspension travel plus radius, the wheel hangs at full
			// suspension extension.
			if (Physics.Raycast(wheelCenter, -CorrespondingCollider.transform.up, out raycastHit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius))
			{
				this.transform.position = raycastHit.point + CorrespondingCollider.transform.up * CorrespondingCollider.radius;
			}
			else
			{
				this.transform.position = wheelCenter - CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance;
			}
			this.transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0f);
			// Converts rpm to degrees per second with 360 / 60 = 6; 100 rpm at 1/30 s adds 20
			// degrees.
			RotationValue += CorrespondingCollider.rpm * 6f * Time.deltaTime;
			WheelHit wheelHit = default(WheelHit);
			CorrespondingCollider.GetGroundHit(out wheelHit);
			if (Mathf.Abs(wheelHit.sidewaysSlip) > 2f && SlipPrefab)
			{
				UnityEngine.Object.Instantiate(SlipPrefab, wheelHit.point, Quaternion.identity);
			}
		}
	}
}

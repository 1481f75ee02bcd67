/*
 * Sets its object's rotation relative to its parent from Euler angles in degrees.
 */
using UnityEngine;

public class RotateTarget : MonoBehaviour
{
	public void SetAngle(Vector3 euler)
	{
		transform.localEulerAngles = euler;
	}
}

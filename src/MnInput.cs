/*
 * Each frame, horizontal comes from the accelerometer's x under Gyro and from the Horizontal axis
 * otherwise; vertical comes from its axis only under Default, and otherwise from SetVertical.
 */
using UnityEngine;

public enum Control { Default, Gyro, Other }

public class MnInput : Singleton<MnInput>
{
	public Control control;
	public float vertical;
	public float horizontal;

	void Update()
	{
		if(control == Control.Default) vertical = Input.GetAxis("Vertical");
		horizontal = control == Control.Gyro ? Input.acceleration.x : Input.GetAxis("Horizontal");
	}

	public void SetVertical(float value)
	{
		if(control != Control.Default) vertical = value;
	}
}

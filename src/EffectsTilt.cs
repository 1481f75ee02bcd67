using UnityEngine;

/// <summary>
/// Tilts the car body from gas and sideways velocity. Targets are computed in FixedUpdate and eased
/// in LateUpdate.
/// </summary>
public class EffectsTilt : MonoBehaviour {

	private RacingCar racingCar;
	private Vector3 speedEuler;
	public Transform body;
	private Vector3 curPivotEuler;
	private Vector3 curBodyEuler;

	void Start()
	{
		racingCar = GetComponentInParent<RacingCar>();
		if(!racingCar) enabled = false;
	}

	void FixedUpdate()
	{
		TargetEuler();
	}

	void LateUpdate() 
	{
		BodyEuler();
	}

	/// <summary>
	/// Example: gas 1 gives pitch -2. velocity.x 4 at timeScale 1 gives roll 1. At timeScale 0.5 it
	/// gives 4×0.5×0.5×1.5×0.5 = 0.75.
	/// </summary>
	void TargetEuler()
	{
		speedEuler.x = racingCar.gas*-4;
		speedEuler.z = racingCar.velocity.x*Time.timeScale*.5f;
		if(Time.timeScale != 1) speedEuler.z *= 1.5f;

		speedEuler *= 0.5f;
	}

	void BodyEuler() 
	{
		// Skipped at timeScale 0, so the pose freezes while paused. The root also yaws by twice
		// the roll.
		if(Time.timeScale > 0) {
			curBodyEuler = Vector3.Lerp(curBodyEuler, speedEuler, 10*Time.deltaTime);
			body.localEulerAngles = curBodyEuler;
			transform.localEulerAngles = new Vector3(0, curBodyEuler.z*2, 0);
		}
	}
}

using UnityEngine;

/// <summary>
/// Turns the steering wheel to follow the parent RacingCar's steering input. Without a RacingCar it
/// disables itself.
/// </summary>
public class EffectsBody : MonoBehaviour {

	public DefaultTransform steeringWh;
	public Transform innerCam;
	private RacingCar racingCar;
	public Vector3 rot;

	void Start()
	{
		racingCar = GetComponentInParent<RacingCar>();
		if(!racingCar) enabled = false;
	}

	// Update is called once per frame
	void Update()
	{
		// Eases toward -60 degrees per unit of dir. Example: a bot's dir of 0.5 targets -30.
		rot.z = Mathf.Lerp(rot.z, -60*racingCar.dir, Time.deltaTime*10);

		if(steeringWh) steeringWh.Rotation(rot);
	}
}

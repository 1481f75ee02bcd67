/*
 * Car-body asset whose three factors scale the default handling. On Awake it writes the resulting
 * values into the parent RacingCar. A factor of 0.5 gives 1.5 times the default, so maxSpeed 50
 * becomes 75, acceleration 0.2 becomes 0.3 and steerSpeed 10 becomes 15. The other values are
 * copied unchanged.
 */
using UnityEngine;

public class AssetBody : AssetBaseM {
	public float speed = 0.5f;
	public float acceleration = 0.5f;
	public float steerSpeed = 0.5f;

	void Awake()
	{
		Set();
	}

	void Set()
	{
		RacingCar racingCar = GetComponentInParent<RacingCar>();
		racingCar.minSpeed 			= DefaultValues.RacingCar.minSpeed;
		racingCar.maxSpeed 			= DefaultValues.RacingCar.maxSpeed*(1+speed);
		racingCar.acceleration 		= DefaultValues.RacingCar.acceleration*(1+acceleration);
		racingCar.steerSpeed 		= DefaultValues.RacingCar.steerSpeed*(1+steerSpeed);
		racingCar.breakForce		= DefaultValues.RacingCar.breakForce;
		racingCar.gearPassTime		= DefaultValues.RacingCar.gearPassTime;
		// Assigns the shared static array, so every car built this way refers to the same
		// gearPassSpeeds instance.
		racingCar.gearPassSpeeds	= DefaultValues.RacingCar.gearPassSpeeds;
	}
}

namespace DefaultValues {
	public static class RacingCar {
		public static float minSpeed 			= 12.5f;
		public static float maxSpeed 			= 50;
		public static float acceleration 		= 0.2f;
		public static float steerSpeed 			= 10;
		public static float breakForce 			= 1.5f;
		public static float gearPassTime		= 0.4f;
		public static float[] gearPassSpeeds	= {0, 25, 37.5f, 51, 65, 75, 85, 100, 125, 150, 175, 200};
	}
}

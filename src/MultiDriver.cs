using UnityEngine;

/// <summary>
/// Network-syncs a car's gas and velocity through Photon.
/// </summary>
public class MultiDriver : Photon.MonoBehaviour {

	RacingCar racingCar;

	void Awake()
	{
		racingCar = GetComponent<RacingCar>();
	}

	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		// Serialize with ref writes on the owner and overwrites the local field on receivers.
		// Steering is not included.
		stream.Serialize(ref racingCar.gas);
		stream.Serialize(ref racingCar.velocity);
	}
}

using UnityEngine;

/// <summary>
/// Player car input. Each physics step it copies MnInput's vertical and horizontal axes into
/// RacingCar gas and dir.
/// </summary>
public class PlayerDriver : Singleton<PlayerDriver> {

	private RacingCar racingCar;
	private PlayerEffects playerEffects;

	void Awake()
	{
		// The base Singleton Awake runs first so its setup happens before the components are
		// fetched.
		base.Awake();

		racingCar 		= GetComponent<RacingCar>();
		playerEffects 	= GetComponent<PlayerEffects>();
	}

	void FixedUpdate()
	{
		racingCar.gas = MnInput.ins.vertical;
		racingCar.dir = MnInput.ins.horizontal;
	}

	public void Horn()
	{
		playerEffects.Horn();
	}
}

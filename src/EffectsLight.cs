using System.Collections;
using UnityEngine;

/// <summary>
/// Switches a car's light objects. Slot 0 is the spot light, and slots 1 and 2 swap for braking.
/// Start needs a RacingCar and a PlayerEffects parent and registers with the latter. The spot light
/// is turned on when there is no MnRace.
/// </summary>
public class EffectsLight : MonoBehaviour {

	public GameObject[] lights;
	private RacingCar racingCar;

	void Start()
	{
		racingCar = GetComponentInParent<RacingCar>();
		if(!racingCar) {
			enabled = false;
			return;
		}
		GetComponentInParent<PlayerEffects>().effectsLight = this;
		
		if(Singleton<MnRace>.ins == null) 
			LightsSpot(true);
	}

	void FixedUpdate()
	{
		if(racingCar.gas < 0) //ACTUALLY THIS IS BREAK BUT NORMAL DOMINANTLY USED
			LightsBrake(true);
		else
			LightsBrake(false);
	}

	public void LightsSpot(bool value)
	{
		lights[0].SetActive(value);
	}

	/// <summary>
	/// Slots 1 and 2 are always opposite, so exactly one of them shows.
	/// </summary>
	public void LightsBrake(bool value)
	{
		lights[1].SetActive(!value);
		lights[2].SetActive(value);
	}

	/// <summary>
	/// Sets the light, waits 0.4 s, then toggles it four times with 0.4 s between (timer 0.4 to
	/// 1.6) before switching it off. Starting from true, that is on, off, on, off, on, then off
	/// after about 2 s.
	/// </summary>
	public IEnumerator LightsSpotSignal(bool value)
	{
		float signalT = 0.4f;
		float timer = 0;
		lights[0].SetActive(value);
		yield return new WaitForSeconds(signalT);
		while(timer < signalT*4) {
			timer += signalT;
			lights[0].SetActive(!lights[0].activeSelf);
			yield return new WaitForSeconds(signalT);
		}
		lights[0].SetActive(false);
		yield return null;
	}
}

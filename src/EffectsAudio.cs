/*
 * Sound front end for one car. Awake spawns the audioSources prefab under this object, registers
 * this component on the parent RacingCar and applies the configured ids. Effect methods map to
 * fixed general-slot indices: 0 gear, 1 horn, 2 hit, 3 crash, 4 skid, 5 brake. So the prefab needs
 * at least six general slots.
 */
using UnityEngine;

public class EffectsAudio : MonoBehaviour {

	public byte[] audios;
	private AudioSources audioSources;
	
	void Awake()
	{
		GameObject sourcesGo = (GameObject)Instantiate(Singleton<MnAssets>.ins.audioSources);
		sourcesGo.transform.SetParent(transform);
		sourcesGo.transform.Reset();
		audioSources = sourcesGo.GetComponent<AudioSources>();

		GetComponentInParent<RacingCar>().effectsAudio = this;

		SetAllAudio();
	}

	/// <summary>
	/// audios[i] is the engine-sound id for custom slot i.
	/// </summary>
	public void SetAllAudio()
	{
		Debug.Log("SetAllAudio");
		for(byte i=0; i<audios.Length; i++) {
			audioSources.SetAudio(i, audios[i]);
		}
	}
	
	public void EnginePitch(float value)
	{
		audioSources.customAudio[0].Pitch(value);
	}
	
	public void GearSound()
	{
		audioSources.generalAudio[0].Play();
	}
	
	public void HornSound()
	{
		audioSources.generalAudio[1].Play();
	}
	
	public void HitSound()
	{
		audioSources.generalAudio[2].Play();
	}
	
	public void CrashSound()
	{
		audioSources.generalAudio[3].Play();
	}
	
	public void SkidSound(bool value)
	{
		audioSources.generalAudio[4].Activate(value);
	}
	
	/// <summary>
	/// Only a true value does anything. It drives the same slot 5 that BrakeSound uses.
	/// </summary>
	public void SpeedBreak(bool value)
	{
		if(value) audioSources.generalAudio[5].ActivateWay(false, true);
	}
	
	public void BrakeSound(bool value)
	{
		audioSources.generalAudio[5].Activate(value);
	}
}

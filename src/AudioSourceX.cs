/*
 * Wraps the AudioSource on its object with a mute switch and a pitch scaled from a base. Pitch
 * multiplies the base, Play and Activate start sound only while switched on, and Activate(false)
 * always stops the source.
 */
using UnityEngine;

public class AudioSourceX : MonoBehaviour
{
	AudioSource source;
	float basePitch = 1;
	bool on = true;

	public void Awake()
	{
		if(source) return;
		source = GetComponent<AudioSource>();
		basePitch = source.pitch;
	}

	public void Enable(bool value)
	{
		on = value;
		source.mute = !value;
	}

	public void SetAudio(AssetAudio asset)
	{
		source.clip = asset.clip;
		basePitch = asset.pitch;
		source.pitch = basePitch;
	}

	public void Pitch(float value)
	{
		source.pitch = basePitch * value;
	}

	public void Play()
	{
		if(on) source.Play();
	}

	public void Activate(bool value)
	{
		if(!value) source.Stop();
		else if(on && !source.isPlaying)
		{
			source.loop = true;
			source.Play();
		}
	}

	/// <summary>
	/// Activate(b) runs last, so b decides the final state; (true, false) ends stopped.
	/// </summary>
	public void ActivateWay(bool a, bool b)
	{
		Activate(a);
		Activate(b);
	}
}

/*
 * Each time a scene loads, turns music on or off and sets the car-effect flag from per-scene
 * inspector arrays, but only where the player's save allows each.
 */
using UnityEngine;

public class MnSound : Singleton<MnSound>
{
	public AudioSourceX musicSource;
	public bool[] carEffectScene;
	public bool[] musicScene;

	[HideInInspector]
	public bool carEffect;
	[HideInInspector]
	public bool music;

	public void OnLevelWasLoaded(int level)
	{
		if(MnPlayer.ins.playerSave.music)
		{
			music = GetValue(musicScene, level, true);
		}
		else
		{
			music=false;
		}
		musicSource.Enable (music);
		
		
		
		if(MnPlayer.ins.playerSave.effects)
		{
			carEffect = GetValue(carEffectScene, level, true);
		}
		else
		{
			carEffect=false;
		}
	}


	bool GetValue(bool[] values, int index, bool def)
	{
		// Scene indices past the end of the array fall back to def, so scenes not listed default
		// to on.
		if(values.Length>index)
		{
			return values[index];
		}
		else
		{
			return def;
		}
	}
}

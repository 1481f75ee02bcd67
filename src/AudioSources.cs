/*
 * Owns a car's set of AudioSourceX slots: custom ones whose clip comes from the engine-sound
 * database, and general effect slots. On Awake it enables or disables every slot from the MnSound
 * carEffect setting. It then listens for the eventType message so the same switch can be flipped
 * later. OnDestroy removes that listener.
 */
using UnityEngine;

public class AudioSources : MonoBehaviour {

	public string eventType = "CarAudio";
	public AudioSourceX[] customAudio;
	public AudioSourceX[] generalAudio;

	// Use this for initialization
	void Awake () {
		// Applies the current sound setting before subscribing, so the slots start in the right
		// state even if no message ever arrives.
		ActivateSources(Singleton<MnSound>.ins.carEffect);
		Register(true);
	}

	/// <summary>
	/// type1 picks the custom slot, and id is looked up in dbEngineSounds.
	/// </summary>
	public void SetAudio(byte type1, byte id)
	{
		AssetAudio asset = Singleton<MnAssets>.ins.dbEngineSounds.GetByID(id) as AssetAudio;
		customAudio[type1].SetAudio(asset);
	}

	/// <summary>
	/// Runs each slot's Awake before Enable on every call, so each toggle also re-runs that setup.
	/// </summary>
	private void ActivateSources(bool value)
	{
		for (int i = 0; i < customAudio.Length; i++) {
			customAudio[i].Awake();
			customAudio[i].Enable(value);
		}
		for (int i = 0; i < generalAudio.Length; i++) {
			generalAudio[i].Awake();
			generalAudio[i].Enable(value);
		}
	}

	/// <summary>
	/// Unsubscribing stops Messenger from calling Listener on a destroyed component.
	/// </summary>
	void OnDestroy()
	{
		Register(false);
	}

	void Register(bool value)
	{
		if(value) {
			Messenger<bool>.AddListener(eventType, Listener);
		} else {
			Messenger<bool>.RemoveListener(eventType, Listener);
		}
	}

	void Listener(bool value)
	{
		ActivateSources(value);
	}
}

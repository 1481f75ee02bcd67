using UnityEngine;

/// <summary>
/// Broadcasts a "Shake" effect message on any collision.
/// </summary>
public class PlayerEffectsMain : MonoBehaviour {

	void OnCollisionEnter(Collision collision)
	{
		Messenger<string>.Broadcast("Effect", "Shake");
	}
}

using UnityEngine;

/// <summary>
/// Player-side effects tied to Photon, mainly a horn that every client shows as blinking spot
/// lights.
/// </summary>
public class PlayerEffects : MonoBehaviour {

	[HideInInspector]
	public EffectsLight effectsLight;
	
	private PhotonView photonView;

	private Coroutine lastCoroutine;

	void Awake()
	{
		photonView = GetComponent<PhotonView>();
	}

	void OnCollisionEnter(Collision collision)
	{
		// Hitting an object named TrafficCar while faster than 25 along world z only logs.
		string name = collision.contacts[collision.contacts.Length-1].otherCollider.name;
		if(name == "TrafficCar")
		{
			if(rigidbody.velocity.z > 25)
			{
				Debug.Log("Destroy");
			}
		}
	}

	public void Horn()
	{
		// Targets All, so the sender runs HornCall too.
		photonView.RPC("HornCall", PhotonTargets.All);
	}
	
	[RPC]
	private void HornCall()
	{
		// Stops the previous blink so that repeated horns restart the pattern instead of
		// overlapping.
		if(lastCoroutine != null)
			StopCoroutine(lastCoroutine);
		lastCoroutine = StartCoroutine(effectsLight.LightsSpotSignal(true));
	}
}

/*
 * Smooths the local position of a networked object on remote copies. Each received update restarts
 * a blend from the current position toward the newly received one, while rotation snaps at once.
 * The owner disables the component, so only remote copies run the Update blend.
 */
using UnityEngine;

[RequireComponent(typeof(PhotonView))]

public class LerpTransform : Photon.MonoBehaviour {
	private Vector3 latestCorrectPos;
	private Vector3 onUpdatePos;
	private float fraction;

	public void Awake()
	{
		if (photonView.isMine) 
		{
			this.enabled = false;
		}
		
		latestCorrectPos = transform.position;
		onUpdatePos = transform.position;
	}

	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if (stream.isWriting) 
		{
			Vector3 pos = transform.localPosition;
			Quaternion rot = transform.localRotation;
			stream.Serialize(ref pos);
			stream.Serialize(ref rot);

		} 
		else 
		{
			Vector3 pos = Vector3.zero;
			Quaternion rot = Quaternion.identity;
			stream.Serialize(ref pos);
			stream.Serialize(ref rot);
			latestCorrectPos = pos;
			onUpdatePos = transform.localPosition;
			fraction = 0;
			transform.localRotation = rot;
		}
	}

	public void Update()
	{
		// Multiplying by 9 makes fraction reach 1 in about 0.11 s. Vector3.Lerp clamps t above 1,
		// so the object then holds the received position.
		fraction += Time.deltaTime * 9;
		transform.localPosition = Vector3.Lerp (onUpdatePos, latestCorrectPos, fraction);
	}
}

/*
 * Records the transform's local position, rotation and scale once, on Awake or on first use. Each
 * later call sets a value relative to that start: position is added, scale is multiplied per axis,
 * and rotation is applied after the start rotation.
 */
using UnityEngine;

public class DefaultTransform : MonoBehaviour
{
	bool saved;
	Vector3 startPosition;
	Quaternion startRotation;
	Vector3 startScale;

	void Awake()
	{
		Save();
	}

	void Save()
	{
		if(saved) return;
		saved = true;
		startPosition = transform.localPosition;
		startRotation = transform.localRotation;
		startScale = transform.localScale;
	}

	public void Position(Vector3 value)
	{
		Save();
		transform.localPosition = startPosition + value;
	}

	public void Scale(Vector3 value)
	{
		Save();
		transform.localScale = Vector3.Scale(startScale, value);
	}

	public void Rotation(Vector3 euler)
	{
		Save();
		transform.localRotation = startRotation * Quaternion.Euler(euler);
	}
}

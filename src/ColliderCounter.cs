using UnityEngine;

/// <summary>
/// Counts the colliders currently inside this trigger: up on enter, down on exit. Other scripts
/// read zero as clear.
/// </summary>
public class ColliderCounter : MonoBehaviour {

	public int colCount;

	void OnTriggerEnter(Collider other)
	{
		colCount++;
	}

	void OnTriggerExit(Collider other)
	{
		colCount--;
	}
}

/*
 * When a RoadBorder collider leaves this trigger, destroys that road's root object.
 */
using UnityEngine;

public class RoadDestroyer : MonoBehaviour 
{
	void OnTriggerExit(Collider other)
	{
		if (other.name == "RoadBorder")
		{
			Destroy(other.transform.root.gameObject);
		}
	}
}

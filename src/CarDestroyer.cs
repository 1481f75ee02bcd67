/*
 * Deletes the rigidbody object of any collider named TrafficCar entering this trigger.
 */
using UnityEngine;

public class CarDestroyer : MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		if (other.name == "TrafficCar")
		{
			Destroy(other.attachedRigidbody.gameObject);
		}
	}

}

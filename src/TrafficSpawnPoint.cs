/*
 * Counts the TrafficCar colliders currently inside this trigger; spawnChance is a 0-100 percentage
 * the spawner rolls against.
 */
using UnityEngine;

public class TrafficSpawnPoint : MonoBehaviour 
{
	public int count = 0;
	public int spawnChance = 100;

	void OnTriggerEnter(Collider other)
	{
		if (other.name == "TrafficCar")
		{
			count += 1;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.name == "TrafficCar")
		{
			count -= 1;
		}
	}
}

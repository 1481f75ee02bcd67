/*
 * A RoadBorder collider entering this trigger makes MnRoad spawn the next road piece.
 */
using UnityEngine;

public class RoadMaker : MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		if (other.name == "RoadBorder")
		{
			Singleton<MnRoad>.ins.SpawnNewRoad();
		}
	}
}

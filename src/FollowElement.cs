/*
 * Each physics step keeps this object at x=0, y=0 and the z of racing car followOrder.
 */
using UnityEngine;

public class FollowElement : MonoBehaviour 
{
	public int followOrder; 

	void FixedUpdate ()
	{
		transform.position = new Vector3(0, 0, Singleton<MnRace>.ins.racingCars[followOrder].transform.position.z);
	}
}

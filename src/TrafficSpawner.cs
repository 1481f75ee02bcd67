/*
 * Only the Photon master client runs the spawn loop. It resets the lanes, then repeatedly tries to
 * spawn traffic, sending each spawn as a buffered RPC so every client, including later joiners,
 * instantiates the same car in the same lane.
 */
using UnityEngine;
using System.Collections;

public class TrafficSpawner : MonoBehaviour 
{
	float minTime;
	float maxTime = 1.2f;

	public TrafficSpawnPoint[] spawnPoints;
	public TrafficLane[] lanes;
	int spawnChance = 100;
	byte lane;
	AssetTrafficCar trafficCar;	
	PhotonView photonView;

	void Start ()
	{
		photonView = GetComponent<PhotonView>();
		if (PhotonNetwork.isMasterClient)
			StartCoroutine(SpawnInvoke());
	}

	IEnumerator SpawnInvoke()
	{
		yield return new WaitForSeconds(3);
		photonView.RPC("ResetPos", PhotonTargets.AllBufferedViaServer);

		float invokeTime = 2f;
		while (PhotonNetwork.inRoom)
		{
			Flow();
			// The delay shrinks as the first racing car's forward speed rises: z-velocity 0 gives
			// maxTime 1.2 s, 50 gives 0.6 s, and 100 or more gives minTime, which is 0 as it is
			// left unassigned.
			invokeTime = Mathf.Lerp(maxTime, minTime, Mathf.Clamp01(Singleton<MnRace>.ins.racingCars[0].velocity.z/100));
			yield return new WaitForSeconds(invokeTime);
			yield return new WaitForEndOfFrame();
		}

		yield return null;
	}

	void Flow()
	{
		// The checks run in order and stop at the first failure; RandomLane also stores the lane
		// that the later steps and the RPC use.
		if (!GeneralChance())
			return;
		if (!RandomLane())
			return;
		if (!LaneChance())
			return;
		if (!RandomCar())
			return;
		photonView.RPC("SpawnTraffic", PhotonTargets.AllBufferedViaServer, trafficCar.id, lane);
	}

	
	bool GeneralChance ()
	{
		if (Random.Range(0,100) < spawnChance)
			return true;
		else
			return false;
	}

	bool RandomLane ()
	{
		lane = (byte)Random.Range(0, spawnPoints.Length);
		// Rejects a spawn point that still has a TrafficCar inside its trigger.
		if (spawnPoints[lane].count == 0)
			return true;
		else 
			return false;
	}

	bool LaneChance ()
	{
		if (Random.Range(0,100) < spawnPoints[lane].spawnChance)
			return true;
		else
			return false;
	}

	bool RandomCar ()
	{
		trafficCar = (AssetTrafficCar) Singleton<MnAssets>.ins.dbTraffic.GetRandom();
		if (Random.Range(0,100) < trafficCar.spawnRate)
			return true;
		else 
			return false;
	}

	[RPC]
	void ResetPos()
	{
		foreach(TrafficLane l in lanes)
		{
			Vector3 pos = l.transform.localPosition;
			pos.z = 0;
			l.transform.localPosition = pos;
		}
	}


	[RPC]
	void SpawnTraffic (byte _id, byte _lane)
	{
		AssetMainM d = Singleton<MnAssets>.ins.dbTraffic.GetByID(_id);
		GameObject cc = (GameObject) Instantiate(d.gameObject, spawnPoints[_lane].transform.position, spawnPoints[_lane].transform.rotation);
		if (PhotonNetwork.inRoom)
		{
			// In a room the car's own script is turned off and its body fully frozen, so parenting
			// it to the lane makes the lane's Translate its only movement.
			cc.GetComponent<TrafficCar>().enabled = false;
			cc.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation ;
			cc.transform.SetParent(lanes[_lane].transform);
		}
	}

}

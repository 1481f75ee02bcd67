/*
 * Chains random road prefabs along z from -100, placing each one where the previous prefab's Road
 * length ends.
 */
using UnityEngine;

public class MnRoad : Singleton<MnRoad> 
{
	public GameObject[] prefabs;
	public int[] effectsRatio;
	Vector3 lastPos = new Vector3(0, 0, -100);
	
	protected override void Awake()
	{
		base.Awake();
		SetScene();
	}

	void SetScene()
	{	
		SpawnNewRoad();
	}

	public void SpawnNewRoad()
	{
		GameObject prefab  = prefabs[Random.Range(0, prefabs.Length)];
		Instantiate(prefab, lastPos, Quaternion.identity);
		lastPos.z += prefab.GetComponent<Road>().lenght;
	}


	/// <summary>
	/// Draws one roll from 0 to 99, then tries up to five random indices and returns the first
	/// whose ratio exceeds the roll, else 0; e.g. roll 30 accepts an index with ratio 40.
	/// </summary>
	public byte SelectEffect()
	{
		int rNum = Random.Range(0,100);
		byte rE = 0;
		for (byte i=0; i<5; i++)
		{
			rE = (byte)Random.Range(0,effectsRatio.Length);
			if (rNum < effectsRatio[rE])
				return rE;
		}

		return 0;
	}
}

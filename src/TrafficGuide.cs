using System.Collections;
using UnityEngine;

/// <summary>
/// Lane picker for a bot. It rides along at the bot's z and keeps targetX at the x of whichever
/// range caster sees farthest. BotDriver reads targetX and maxRangeOfAll.
/// </summary>
public class TrafficGuide : MonoBehaviour {

	public Transform botCar;
	public float targetX;
	public RangeCaster[] rangeCasters;
	public float rangeMin = 50f;
	public float maxRangeOfAll=75f;
	private int lastSelection;
	private Vector3 tempPos;

	/// <summary>
	/// Moves to x 0 and y 0.5, so the casters' fixed x positions act as lanes.
	/// </summary>
	void Start()
	{
		targetX = botCar.position.x;
		transform.position = new Vector3(0, 0.5f, 0);
		StartCoroutine(Routine());
	}

	void FixedUpdate()
	{
		tempPos = transform.position;
		tempPos.z = botCar.position.z;
		transform.position = tempPos;

		// Re-picks only when the currently chosen lane closes below rangeMin.
		if(rangeCasters[lastSelection].distance < rangeMin)
			Steer();
	}
	
	IEnumerator Routine()
	{
		Steer();
		yield return new WaitForSeconds(1);
	}

	/// <summary>
	/// Strict &gt; keeps the earliest caster on ties. If every distance is 0, maxRangeOfAll stays 0
	/// while lastSelection and targetX stay unchanged.
	/// </summary>
	void Steer()
	{
		maxRangeOfAll = 0;

		float aa = 0;
		for(int i=0; i<rangeCasters.Length; i++) {
			aa = rangeCasters[i].distance;
			if(aa > maxRangeOfAll) {
				maxRangeOfAll = aa;
				lastSelection = i;
				targetX = rangeCasters[i].transform.position.x;
			}

		}

	}
}

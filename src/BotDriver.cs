/*
 * AI driver that feeds gas and steering into its parent RacingCar on each physics step. Gas comes
 * from trigger counters ahead of the car and the guide's free range. Steering heads toward the
 * guide's targetX unless a side counter is occupied.
 */
using UnityEngine;

public class BotDriver : MonoBehaviour {

	public float gas;
	public float dir;

	public ColliderCounter colN;
	public ColliderCounter colBr;
	public ColliderCounter colL;
	public ColliderCounter colR;

	public TrafficGuide guide;

	private RacingCar racingCar;

	/// <summary>
	/// Without a RacingCar the component disables itself. Otherwise it replaces the guide reference
	/// with a fresh copy and points it at this car. The copy's Start runs later and reads botCar.
	/// </summary>
	void Start()
	{
		racingCar = GetComponentInParent<RacingCar>();
		if(!racingCar) enabled = false;
		else {
			GameObject gg = (GameObject)Instantiate(guide.gameObject);
			guide = gg.GetComponent<TrafficGuide>();
			guide.botCar = transform;
		}
	}

	void FixedUpdate()
	{
		Vertical();
		Horizontal();
	}

	/// <summary>
	/// Full gas when colN is empty, otherwise coast. Braking (-1) overrides both when the best lane
	/// is under 15 units clear or colBr has anything in it.
	/// </summary>
	void Vertical()
	{
		if(colN.colCount == 0)
			gas = 1;
		else
			gas = 0;

		if(guide.maxRangeOfAll < 15f) gas = -1;

		if(colBr.colCount != 0) gas = -1;

		racingCar.gas = gas;
	}

	/// <summary>
	/// Example: targetX 4 and position x 1 give 3, which clamps to 1. With colR empty,
	/// racingCar.dir becomes 0.5.
	/// </summary>
	void Horizontal()
	{
		dir = Mathf.Clamp(guide.targetX - racingCar.transform.position.x, -1, 1);

		if(dir < 0 && colL.colCount != 0) dir = 0;
		else if(dir > 0 && colR.colCount != 0) dir = 0;

		racingCar.dir = dir*.5f;
	}
}

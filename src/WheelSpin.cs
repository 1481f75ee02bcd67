using UnityEngine;

public class WheelSpin : MonoBehaviour {

	public Vector3 speed;

	// Use this for initialization
	void Awake () {
		// Spinning is only wanted during a race, so it switches itself off whenever no race
		// manager exists.
		if(Singleton<MnRace>.ins == null) enabled = false;
	}

	// Update is called once per frame
	void Update () {
		transform.Rotate(speed);
	}
}

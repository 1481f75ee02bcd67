using UnityEngine;

public class WheelSpinTraffic : MonoBehaviour {

	public Vector3 speed;

	// Use this for initialization
	void Awake () {
		if(Singleton<MnRace>.ins == null) enabled = false;
		// Quality levels 0 and 1 skip wheel spinning to save work.
		if(QualitySettings.GetQualityLevel() <= 1) enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(speed);
	}
}

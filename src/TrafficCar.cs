using System.Collections;
using UnityEngine;

/// <summary>
/// Self-driving traffic car. It keeps a random cruise speed, slows when its front trigger is
/// occupied and changes lanes at random when a side trigger is clear. It drives the rigidbody
/// velocity directly, and indicator and brake light groups follow what it is doing. Pause messages
/// freeze it by disabling the component and making the rigidbody kinematic.
/// </summary>
public class TrafficCar : MonoBehaviour {

	public Vector3 velocity;
	private Vector3 localVelocity;

	public float minSpeed=35;
	public float defSpeed=45;
	public float maxSpeed=60;
	public int steerChange=25;
	public Rigidbody rigid;
	public ColliderCounter colF;
	public ColliderCounter[] sideCol;
	public bool isSteering;
	public float targetX;
	public GameObject[] lightGroup;

	void Awake()
	{
		Messenger<string, object>.AddListener("OnGamePause", PauseListener);
		lightGroup[0].SetActive(false);
		lightGroup[1].SetActive(false);
		lightGroup[2].SetActive(false);
	}

	void Start()
	{
		
		// Picks a cruise speed between defSpeed and maxSpeed, 45 to 60 by default.
		defSpeed = Random.Range(defSpeed, maxSpeed);
		velocity.z = defSpeed;
		targetX = transform.position.x;
		StartCoroutine(CheckSteer());
	}
	
	void FixedUpdate()
	{
		// Rebuilt each step: Steer adds the sideways part, then Drive adds forward motion and
		// applies it.
		localVelocity = Vector3.zero;
		Steer();
		Drive();
	}

	void Drive()
	{
		// While something is ahead, speed eases toward minSpeed. Light group 0 shows the same
		// condition.
		if(colF.colCount > 0) {
			velocity.z = Mathf.Lerp(velocity.z, minSpeed, Time.deltaTime);
		}

		lightGroup[0].SetActive(colF.colCount > 0);

		localVelocity += transform.forward  * (velocity.z*0.5f);
		rigid.velocity = localVelocity;
	}

	void Steer()
	{
		// Example: targetX 3 and x 1 give 1 unit/s sideways. Within 0.04 units the car snaps to
		// targetX and steering ends. Groups 1 and 2 light at sideways speeds beyond -0.3 or 0.3.
		velocity.x = (targetX - transform.position.x)*.5f;
		if(Mathf.Abs(velocity.x) > 0.02f) {
			localVelocity.x += velocity.x;
		}
		else {
			Vector3 tempPos = transform.position;
			tempPos.x = targetX;
			transform.position = tempPos;
			isSteering = false;
		}

		lightGroup[1].SetActive(velocity.x < -0.3f);
		lightGroup[2].SetActive(velocity.x > 0.3f);
	}

	/// <summary>
	/// After 1 s, once a second while not steering, it picks side 0 or 1. If that trigger is empty,
	/// it starts a lane change with a steerChange in 100 chance, 25% by default.
	/// </summary>
	IEnumerator CheckSteer()
	{
		yield return new WaitForSeconds(1);
		while(true) {
			if(!isSteering) {
				int colNo = Random.Range(0, 2);
				if(sideCol[colNo].colCount == 0) {
					if(Random.Range(0, 100) < steerChange) {
						isSteering = true;
						targetX = sideCol[colNo].transform.position.x;
					}
				}
			}
			yield return new WaitForSeconds(1);
		}
	}

	void OnDestroy()
	{
		Messenger<string, object>.RemoveListener("OnGamePause", PauseListener);
	}

	void PauseListener(string key, object value)
	{
		OnGamePause(value);
	}

	public void OnGamePause(object value)
	{
		bool isPause = (bool)value;
		enabled = !isPause;
		rigidbody.isKinematic = isPause;
	}
}

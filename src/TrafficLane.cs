/*
 * Moves this lane along its speed vector in local space each frame. From Awake until OnDestroy it
 * listens for OnGamePause messages, and it disables itself, stopping Update, while the paused
 * value is true.
 */
using UnityEngine;

public class TrafficLane : MonoBehaviour 
{
	public Vector3 speed = new Vector3(0,0,25);

	void Update ()
	{
		Move();
	}

	void Move()
	{
		transform.Translate (speed * Time.deltaTime);
	}
	
	void Awake()
	{
		Messenger<string, object>.AddListener("OnGamePause", PauseListener);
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
		bool v = (bool) value;
		if (v == true)
			enabled = false;
		else
			enabled = true;
	}
}

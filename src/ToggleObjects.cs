/*
 * Switches two groups of objects: status true activates trueObjects and deactivates falseObjects,
 * and false does the reverse. Besides direct calls, it listens from Awake until OnDestroy for
 * Messenger events of eventType and reacts only when the event's key equals its own key.
 */
using UnityEngine;

public class ToggleObjects : MonoBehaviour
{
	public string eventType = "Toggle";
	public string key;
	public GameObject[] trueObjects = new GameObject[0];
	public GameObject[] falseObjects = new GameObject[0];
	public bool status;

	void Awake()
	{
		Messenger<string, bool>.AddListener(eventType, Listener);
	}

	void OnDestroy()
	{
		Messenger<string, bool>.RemoveListener(eventType, Listener);
	}

	void Listener(string eventKey, bool value)
	{
		if(eventKey == key) SetStatus(value);
	}

	public void True()
	{
		SetStatus(true);
	}

	public void False()
	{
		SetStatus(false);
	}

	public void SetStatus(bool value)
	{
		status = value;
		foreach(GameObject go in trueObjects) go.SetActive(value);
		foreach(GameObject go in falseObjects) go.SetActive(!value);
	}
}

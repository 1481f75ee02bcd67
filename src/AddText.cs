/*
 * Prefixes and suffixes a label's text shortly after the object is enabled.
 */
using UnityEngine;

public class AddText : MonoBehaviour 
{
	public string front;
	public string end;

	void OnEnable()
	{
		Invoke("LateStart", 0.1f);
	}

	void LateStart()
	{
		UILabel l = GetComponent<UILabel>();
		l.text = front + l.text + end;
	}
}

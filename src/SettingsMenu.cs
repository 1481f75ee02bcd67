/*
 * Applies the saved control and layout settings. Each setter stores a string in playerSave and
 * calls SetupAll. SetupAll sets MnInput's control mode and broadcasts a true or false flag for
 * each Layout and Control option, so listeners can react to the matching choice.
 */
using UnityEngine;

public class SettingsMenu : MonoBehaviour 
{
	void Start()
	{

	}

	public void SetControlType(string var)
	{
		Singleton<MnPlayer>.ins.playerSave.control = var;
		SetupAll();
	}

	public void SetLayout(string var)
	{
		Singleton<MnPlayer>.ins.playerSave.layout = var;
		SetupAll();
	}

	public void SetupMnInput(string var)
	{
		// Only hardware and gyro map directly. Any other string, including steeringWheel, button
		// or null, selects Control.Other.
		if (var == "hardware")
		{
			MnInput.ins.control = Control.Default;
		}
		else if (var == "gyro")
		{
			MnInput.ins.control = Control.Gyro;
		}
		else
		{
			MnInput.ins.control = Control.Other;
		}
	}

	public void SetupAll()
	{
		SetupMnInput(Singleton<MnPlayer>.ins.playerSave.control);
		
		Messenger<string, bool>.Broadcast("Layout", "Default", Singleton<MnPlayer>.ins.playerSave.layout == "left");
		Messenger<string, bool>.Broadcast("Layout", "Inverse", Singleton<MnPlayer>.ins.playerSave.layout == "right");
		
		Messenger<string, bool>.Broadcast("Control", "Gyro", Singleton<MnPlayer>.ins.playerSave.control == "gyro");
		Messenger<string, bool>.Broadcast("Control", "Wheel", Singleton<MnPlayer>.ins.playerSave.control == "steeringWheel");
		Messenger<string, bool>.Broadcast("Control", "Button", Singleton<MnPlayer>.ins.playerSave.control == "button");	
		
		// !Gyro is true only for steeringWheel or button, and !Hardware for any value other than
		// hardware. An unknown value therefore gives !Gyro false but !Hardware true.
		Messenger<string, bool>.Broadcast("Control", "!Gyro", Singleton<MnPlayer>.ins.playerSave.control == "steeringWheel" || Singleton<MnPlayer>.ins.playerSave.control == "button");	
		Messenger<string, bool>.Broadcast("Control", "!Hardware", Singleton<MnPlayer>.ins.playerSave.control != "hardware");			
	}
}

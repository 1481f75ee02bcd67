/*
 * Settings window. On enable it loads the saved values into toggles and popup lists. Each handler
 * copies one control's value back to playerSave and calls Save, which reruns the sound setup for
 * the current level and then saves the player data.
 */
using UnityEngine;

public class SettingsWindow : MonoBehaviour 
{	
	public ToggleObjects music;
	public ToggleObjects effects;
	public ToggleObjects facebook;
	
	public UIPopupList  cam;
	public UIPopupList  control;
	public UIPopupList  layout;
	public UIPopupList  language;	
	public UIPopupList  quality;
	
	void OnEnable()
	{
		music.SetStatus(Singleton<MnPlayer>.ins.playerSave.music);
		effects.SetStatus(Singleton<MnPlayer>.ins.playerSave.effects);
		facebook.SetStatus(SPFacebook.instance.IsLoggedIn);
		
		cam.value = Singleton<MnPlayer>.ins.playerSave.cam;
		control.value = Singleton<MnPlayer>.ins.playerSave.control;
		layout.value = Singleton<MnPlayer>.ins.playerSave.layout;
		
		quality.value = Singleton<MnPlayer>.ins.playerSave.quality;
	}
	
	public void Music()
	{
		Singleton<MnPlayer>.ins.playerSave.music = music.status;
		Save();
	}
	
	public void Effects()
	{
		Singleton<MnPlayer>.ins.playerSave.effects = effects.status;
		Save();
	}
	
	public void Facebook()
	{
		// Login state is read from the Facebook plugin rather than playerSave, so this only
		// toggles the session before saving.
		if (SPFacebook.instance.IsLoggedIn)
		{
			Singleton<MnFacebook>.ins.Logout();
		}
		else
		{
			Singleton<MnFacebook>.ins.Login();
		}
		Save();
	}
		
	public void Cam()
	{
		Singleton<MnPlayer>.ins.playerSave.cam = cam.value;
		Save();
	}
	
	public void Control()
	{
		Singleton<MnPlayer>.ins.playerSave.control = control.value;
		Save();
	}
	
	public void Layout()
	{
		Singleton<MnPlayer>.ins.playerSave.layout = layout.value;
		Save();
	}
	
	public void Language()
	{
		Save();
	}

	public void Quality()
	{
		Singleton<MnPlayer>.ins.playerSave.quality = quality.value;
		// Quality is stored and also applied at once through MnApplication.
		Singleton<MnApplication>.ins.SetQualityLevel(quality.value);
		Save();
	}
	
	public void ResetGame()
	{
		// Clears all stored prefs before MnPlayer resets and the main menu refreshes; this method
		// does not call Save itself.
		StPlayerPrefs.ClearAll();
		Singleton<MnPlayer>.ins.ResetGame();
		Singleton<MnMainMenu>.ins.UpdateAll();
	}
	
	public void SetupAll()
	{
		// Reruns MnSound's per-level setup for the loaded level; Save relies on this after every
		// change.
		Singleton<MnSound>.ins.OnLevelWasLoaded(Application.loadedLevel);
	}
	
	public void Save()
	{
		SetupAll();
		Singleton<MnPlayer>.ins.Save();
	}
}

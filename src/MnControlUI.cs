/*
 * In-race controls that toggle the settings menu as a pause screen that freezes time, reload the
 * scene, and cycle cameras.
 */
using UnityEngine;

public class MnControlUI : Singleton<MnControlUI> 
{
	public bool isPaused;
	public GameObject controlUI;
	public SettingsMenu settingsMenu;

	void Start()
	{
		settingsMenu.SetupAll();
	}

	public void PauseButton()
	{
		// The paused state is read from the menu's visibility, so a second press hides it and sets
		// timeScale back to 1.
		isPaused = !settingsMenu.gameObject.activeSelf;
		settingsMenu.gameObject.SetActive(isPaused);

		if (isPaused)
		{
			Time.timeScale = 0.0f;
		}
		else
		{
			Time.timeScale = 1.0f;
		}
	}

	public void Reset()
	{
		// Restarts the race by reloading the current scene, with time running again.
		Time.timeScale = 1.0f;
		Application.LoadLevel(Application.loadedLevel);
	}

	public void NextCam()
	{
		MnMainCam.ins.ChangeCam(MnMainCam.ins.NextCam());
	}
}

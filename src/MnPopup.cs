/*
 * Shows a panel with localized text and stores a close callback. Close clears the callback before
 * calling it, so the callback can show another popup without losing its own.
 */
using UnityEngine;

public class MnPopup : Singleton<MnPopup>
{
	public GameObject panel;
	public UILabel label;
	EventDelegate.Callback onClose;

	public void Show(string text, EventDelegate.Callback onClose = null)
	{
		label.text = Localization.Get(text);
		panel.SetActive(true);
		this.onClose = onClose;
	}

	public void Close()
	{
		panel.SetActive(false);
		EventDelegate.Callback callback = onClose;
		onClose = null;
		if(callback != null) callback();
	}
}

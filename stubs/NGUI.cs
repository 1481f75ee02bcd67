// Stand-in for the NGUI UI toolkit, not the toolkit itself: only what the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UILabel : MonoBehaviour { public string text; public Color color; public Color effectColor; }
public class UISprite : MonoBehaviour { public Color color; public string spriteName; public float fillAmount; }
public class UI2DSprite : MonoBehaviour { public Sprite sprite2D; public void MakePixelPerfect() { } }
/// <summary>
/// Reposition does nothing here, where NGUI lays the grid's children out in rows and columns.
/// </summary>
public class UIGrid : MonoBehaviour { public void Reposition() { } }
public class UIPopupList : MonoBehaviour
{
	public string value;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public void Select(string item) { value = item; EventDelegate.Execute(onChange); }
}
/// <summary>
/// Only enables the component; no alpha changes, unlike NGUI's tween.
/// </summary>
public class TweenAlpha : MonoBehaviour { public void PlayForward() { enabled = true; } }

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public void OnClick() => EventDelegate.Execute(onClick);
}

public class UILocalize : MonoBehaviour
{
	[SerializeField] string mKey;
	public string key
	{
		get { return mKey; }
		set { mKey = value; if (enabled && gameObject.activeInHierarchy) Apply(); }
	}
	void OnEnable() => Apply();
	void Apply()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(mKey)) label.text = Localization.Get(mKey);
	}
}

public static class Localization
{
	static string[] langs;
	static Dictionary<string, string[]> texts;

	static void Load()
	{
		if (texts != null) return;
		texts = new Dictionary<string, string[]>();
		string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization.csv"));
		string[] head = lines[0].Split(',');
		langs = new string[head.Length - 1];
		Array.Copy(head, 1, langs, 0, langs.Length);
		for (int i = 1; i < lines.Length; i++)
		{
			// Each row is split on every comma with no quoted cells, unlike NGUI's CSV reader.
			string[] cells = lines[i].Split(',');
			if (cells.Length > 1) texts[cells[0]] = cells;
		}
	}

	public static string[] knownLanguages { get { Load(); return langs; } }

	// The choice is kept in PlayerPrefs "Language" and read back from there, as the toolkit does.
	static int column { get { return Math.Max(0, Array.IndexOf(langs, PlayerPrefs.GetString("Language"))); } }

	public static string language
	{
		get { Load(); return langs[column]; }
		set { Load(); if (Array.IndexOf(langs, value) >= 0) PlayerPrefs.SetString("Language", value); }
	}

	public static string Get(string key)
	{
		Load();
		string[] cells;
		return texts.TryGetValue(key, out cells) && cells.Length > column + 1 ? cells[column + 1] : key;
	}
}

[Serializable]
public class EventDelegate
{
	public delegate void Callback();
	public Callback callback;
	public EventDelegate(Callback call) { callback = call; }
	public void Execute() => callback?.Invoke();
	public static void Set(List<EventDelegate> list, Callback call) { list.Clear(); Add(list, call); }
	public static void Add(List<EventDelegate> list, Callback call) => list.Add(new EventDelegate(call));
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; i++) list[i].Execute();
	}
}

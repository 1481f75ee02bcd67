/*
 * Stores byte arrays in PlayerPrefs as Base64 strings and saves after each write or clear; a
 * missing key reads as null.
 */
using System;
using UnityEngine;

public static class StPlayerPrefs
{
	public static void Set(string key, byte[] value)
	{
		PlayerPrefs.SetString(key, Convert.ToBase64String(value));
		PlayerPrefs.Save();
	}

	public static byte[] Get(string key)
	{
		if(!PlayerPrefs.HasKey(key)) return null;
		return Convert.FromBase64String(PlayerPrefs.GetString(key));
	}

	public static void ClearAll()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}
}

/*
 * Applies the quality level at the index of "low", "medium" or "high"; any other name changes
 * nothing.
 */
using UnityEngine;

public class MnApplication : Singleton<MnApplication>
{
	static readonly string[] levels = { "low", "medium", "high" };

	public void SetQualityLevel(string level)
	{
		int i = System.Array.IndexOf(levels, level);
		if(i >= 0) QualitySettings.SetQualityLevel(i);
	}
}

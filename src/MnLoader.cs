/*
 * Loads a level by build index or by name through Application.LoadLevel.
 */
using UnityEngine;

public class MnLoader : Singleton<MnLoader>
{
	public void LoadLevel(int level, bool wait)
	{
		Application.LoadLevel(level);
	}

	public void LoadLevel(string levelName, bool wait)
	{
		Application.LoadLevel(levelName);
	}
}

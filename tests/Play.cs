// Starts the game as the example does, in a fresh world with its own saved preferences file.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	protected static readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".prefs");

	protected Play()
	{
		File.Delete(Prefs);
		Start();
	}

	// Quits as the player would (saves are written) and starts the game again on the same saves.
	protected static void Restart()
	{
		Engine.Quit();
		Start();
	}

	static void Start()
	{
		Engine.Reset(Prefs);
		PhotonNetwork.Clear();
		SPFacebook.instance = new SPFacebook();
		UM_GameServiceManager.instance = new UM_GameServiceManager();
		UM_InAppPurchaseManager.AnswerPaidForTest(false);
		UnityEngine.Advertisements.Advertisement.AnswerForTest(UnityEngine.Advertisements.ShowResult.Finished);
		UnityEngine.Random.InitState(7);
		Game.Start();
	}

	protected static void Do(params string[] lines) { foreach (string line in lines) Game.Command(line); }
	protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
	protected static string Text(string labelName)
	{
		foreach (UILabel l in UnityEngine.Object.FindObjectsOfType<UILabel>()) if (l.name == labelName) return l.text;
		return null;
	}
	protected static PlayerSave Save { get { return MnPlayer.ins.playerSave; } }

	public void Dispose() { Engine.Reset(Prefs); File.Delete(Prefs); }
}

/*
 * Keeps the chosen room's settings and drives matchmaking. TryEnterRoom checks premium level or
 * money, queues a random join for when Photon connects, and starts a 10-second timer. If no game
 * is found in time, the timer switches to offline mode against a bot (raceMode 1); GameFound or
 * CancelWaiting stops the timer. Entry is charged in GameFound unless the player's premium level
 * covers the room.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MnRoom : Singleton<MnRoom>
{
	/// <summary>
	/// MnRace.Start reads 0, 1 or 2; TryEnterRoom sets 2 and the bot timer sets 1.
	/// </summary>
	public int raceMode=0;
	public byte roomID;
	public byte premiumLevel;
	public int price;
	public byte tier;
	public Sprite roomSprite;
	public string opponentName;
	public Sprite opponentAvatar;
	Coroutine changeToBot;

	public void SetupRoom(byte roomID_, byte premiumLevel_, int price_, byte tier_, Sprite roomSprite_)
	{
		roomID = roomID_;
		premiumLevel = premiumLevel_;
		price = price_;
		tier = tier_;
		roomSprite = roomSprite_;
	}

	public bool TryEnterRoom()
	{
		// Either condition is enough; for example, premium 0 against level 1 needs money of at
		// least price.
		if(MnPlayer.ins.playerSave.premium>=premiumLevel || MnPlayer.ins.playerSave.money>=price)
		{
			raceMode=2;
			List<EventDelegate> functionBuilder=new List<EventDelegate>();
			EventDelegate.Set(functionBuilder, delegate {OnConnectSuccess();});
			// Replaces the whole list, so callbacks queued earlier are dropped.
			MnPhoton.ins.onConnectedToMasterOnline = functionBuilder;
			MnPhoton.ins.Connect ();

			changeToBot = StartCoroutine(ChangeToBot());

			return true;
		}
		else
		{
			MnPopup.ins.Show("notEnoughCash", null);
			return false;
		}
	}

	void OnConnectSuccess()
	{
		// Skips joining if the bot timer has already switched to mode 1.
		if(raceMode==2)
		{
			JoinOrCreate (false);
		}
	}

	public void JoinOrCreate(bool create)
	{
		MnPhoton.ins.JoinOrCreateRoom (create, roomID, tier);
	}

	public void CancelWaiting()
	{
		MnPhoton.ins.Disconnect ();
		if(changeToBot!=null){StopCoroutine(changeToBot);}
	}

	public void GameFound()
	{
		if(MnPlayer.ins.playerSave.premium<premiumLevel)
		{
			MnPlayer.ins.AddMoney(-price);
		}
		MnPhoton.ins.LockRoom();
		if(changeToBot!=null){StopCoroutine(changeToBot);}
	}

	public void SetOpponentInfo(string opName, byte[] opSprite)
	{
		opponentName = opName;

		Texture2D tempTexture = new Texture2D(2, 2, TextureFormat.RGB24, false);
		tempTexture.LoadImage (opSprite);
		tempTexture.Apply ();
		
		opponentAvatar = Sprite.Create(tempTexture, new Rect(0f, 0f, tempTexture.width, tempTexture.height), new Vector2(0.5f,0.5f));
		if(RoomSelection.ins!=null)
		{
			RoomSelection.ins.SetOpponentInfo(opName, opponentAvatar);
		}
	}

	IEnumerator ChangeToBot()
	{
		yield return new WaitForSeconds(10f);
		raceMode=1;
		MnPhoton.ins.OfflineMode();

		yield return new WaitForSeconds(1f);

		MnClient.ins.AllConnected ();
		// Gives the bot a random name in the player-name format and the default texture as its
		// avatar.
		string opName = "GS"+Random.Range(0, 1000000);
		SetOpponentInfo (opName, MnAssets.ins.defaultTexture.EncodeToJPG());
	}

	public void BotRaceReady()
	{
		SpawnBot ();
		Invoke("StartCounter", 0.5f);
	}

	void StartCounter()
	{
		MnClient.ins.AllReady();
	}

	void SpawnBot()
	{
		GameObject racingCar = MnRace.ins.SpawnCar(1);

		PhotonView tempPV = racingCar.GetComponent<PhotonView>();
		// The bot car keeps no PhotonView, so it stays local.
		Destroy (tempPV);

		GameObject tempDriver = (GameObject)Instantiate(MnAssets.ins.botDriver);
		tempDriver.transform.SetParent(racingCar.transform);
		tempDriver.transform.Reset ();

		BuilderData tempBuilderData=new BuilderData();
		tempBuilderData.car=255;
		tempBuilderData.color=255;
		tempBuilderData.wheel=255;
		tempBuilderData.decal=255;

		MnRace.ins.BuildCar(1, tempBuilderData);
	}
}

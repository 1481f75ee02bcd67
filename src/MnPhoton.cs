/*
 * Wraps Photon networking for room-based races. It sets send rates, connects, creates rooms or
 * joins random ones filtered by roomID and tier, and switches to offline mode for solo play. Joins
 * and new players go to MnClient.PlayerConnected, departures destroy that player's avatar, and a
 * failed random join falls back to creating a room through MnRoom. Delegates queued in
 * onConnectedToMasterOnline run on an online master connection and are then cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MnPhoton : Singleton<MnPhoton>
{
	public byte maxPlayers;
	/// <summary>
	/// Passed to ConnectUsingSettings as the game version, which Photon uses to keep clients with
	/// different values apart.
	/// </summary>
	private string networkVersion="101";
	[HideInInspector]
	public float updateInterval;
	[HideInInspector]
	public float updateIntervalOnSerialize;
	public List<EventDelegate> onConnectedToMasterOnline;

	void Start()
	{
		Init ();
	}

	void Init()
	{
		PhotonNetwork.InstantiateInRoomOnly = true;
		PhotonNetwork.autoJoinLobby = false;
		PhotonNetwork.sendRate = 20;
		PhotonNetwork.sendRateOnSerialize = 10;

		// 20 sends per second gives 0.05 s; the serialize rate of 10 gives 0.1 s.
		updateInterval = 1f / PhotonNetwork.sendRate;
		updateIntervalOnSerialize = 1f / PhotonNetwork.sendRateOnSerialize;
	}

	void OnApplicationQuit()
	{
		Disconnect ();
	}

	public void Connect()
	{
		if(!PhotonNetwork.connected)
		{
			MnDebug.ins.Log("Connect");
			PhotonNetwork.ConnectUsingSettings (networkVersion);
			PhotonNetwork.offlineMode=false;
		}
	}

	public void Disconnect()
	{
		MnDebug.ins.Log("Disconnect");
		LeaveRoom ();
		PhotonNetwork.Disconnect ();
	}

	public void OfflineMode()
	{
		MnDebug.ins.Log("OfflineMode");
		Disconnect ();
		PhotonNetwork.offlineMode = true;
		// With offline mode on, this creates a local room with roomID 0 and tier 0.
		JoinOrCreateRoom (true, 0, 0);
	}

	public void OnConnectedToMaster()
	{
		MnDebug.ins.Log("OnConnectedToMaster");
		if(!PhotonNetwork.offlineMode)
		{
			EventDelegate.Execute (onConnectedToMasterOnline);
		}
		// Cleared even in offline mode, so queued delegates don't carry over to a later
		// connection.
		onConnectedToMasterOnline.Clear ();
	}

	public void JoinOrCreateRoom(bool create, byte roomID, byte tier)
	{
		MnDebug.ins.Log("JoinOrCreateRoom ID: "+roomID);

		if(!PhotonNetwork.connectedAndReady)
		{
			MnDebug.ins.Log("Not Connected!");
			return;
		}

		if(PhotonNetwork.inRoom)
		{
			MnDebug.ins.Log("Already In a Room!!");
			return;
		}

		RoomOptions roomOptions = new RoomOptions ();
		roomOptions.maxPlayers = maxPlayers;
		roomOptions.customRoomProperties = new ExitGames.Client.Photon.Hashtable();
		roomOptions.customRoomProperties.Add("roomID", roomID);
		roomOptions.customRoomProperties.Add("tier", tier);
		// Exposing these keys to the lobby is what lets JoinRandomRoom match on them.
		roomOptions.customRoomPropertiesForLobby = new string[]{"roomID", "tier"};

		if(create)
		{
			PhotonNetwork.CreateRoom (null, roomOptions, TypedLobby.Default);
		}
		else
		{
			// Matches only rooms whose roomID and tier equal these values; 0 puts no limit on the
			// expected player count.
			PhotonNetwork.JoinRandomRoom (roomOptions.customRoomProperties, 0);
		}
	}

	public void OnPhotonRandomJoinFailed()
	{
		MnDebug.ins.Log("OnPhotonRandomJoinFailed");
		MnRoom.ins.JoinOrCreate (true);
	}

	public void OnJoinedRoom()
	{
		MnDebug.ins.Log("OnJoinedRoom");
		MnClient.ins.PlayerConnected ();
	}

	public void OnCreatedRoom()
	{
		MnDebug.ins.Log("OnCreatedRoom");
	}

	void OnPhotonPlayerConnected(PhotonPlayer photonPlayer)
	{
		MnDebug.ins.Log("OnPhotonPlayerConnected");
		MnClient.ins.PlayerConnected ();
	}

	void OnPhotonPlayerDisconnected(PhotonPlayer photonPlayer)
	{
		MnDebug.ins.Log("OnPhotonPlayerDisconnected");
		MnClient.ins.DestroyAvatar (photonPlayer.ID);
	}

	public void LockRoom()
	{
		if(PhotonNetwork.offlineMode){return;}

		if(PhotonNetwork.isMasterClient)
		{
			PhotonNetwork.room.visible = false;
			PhotonNetwork.room.open = false;
		}
	}

	public void LeaveRoom()
	{
		// Only the master client removes all networked objects before leaving.
		if(PhotonNetwork.isMasterClient)
		{
			PhotonNetwork.DestroyAll ();
		}

		if(PhotonNetwork.inRoom)
		{
			PhotonNetwork.LeaveRoom ();
		}

		// Resets the counts so the next room starts from zero.
		MnClient.ins.playerCount = 0;
		MnClient.ins.readyCount = 0;
	}
}

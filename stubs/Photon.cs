// Stand-in for the Photon multiplayer plug-in, not the plug-in itself: a local room service with this one client.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method)]
	public class RPC : Attribute { }
}

namespace ExitGames.Client.Photon
{
	public class Hashtable : Dictionary<object, object> { }
}

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView => GetComponent<PhotonView>();
	}
}

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

public class PhotonPlayer
{
	public int ID;
	public PhotonPlayer(int id) { ID = id; }
}

// Writing appends each value; reading takes them back in the order they were written.
public class PhotonStream
{
	public bool isWriting;
	List<object> data;
	int read;
	public PhotonStream(bool write, object[] incoming) { isWriting = write; data = new List<object>(incoming ?? new object[0]); }
	public void Serialize(ref Vector3 v) => Next(ref v);
	public void Serialize(ref Quaternion v) => Next(ref v);
	public void Serialize(ref float v) => Next(ref v);
	void Next<T>(ref T v) { if (isWriting) data.Add(v); else v = (T)data[read++]; }
}

public class PhotonMessageInfo { }

public class RoomOptions
{
	public int maxPlayers;
	public ExitGames.Client.Photon.Hashtable customRoomProperties;
	public string[] customRoomPropertiesForLobby;
}

public class TypedLobby { public static readonly TypedLobby Default = new TypedLobby(); }

public class Room { public bool visible = true; public bool open = true; }

public static class PhotonNetwork
{
	static int connectRequest;
	static bool offline;
	static int nextViewID = 1000, nextPlayerID = 2;
	static List<PhotonPlayer> players = new List<PhotonPlayer>();
	static readonly PhotonPlayer player = new PhotonPlayer(1);

	public static bool InstantiateInRoomOnly, autoJoinLobby;
	public static int sendRate, sendRateOnSerialize;
	public static bool connected { get; private set; }
	public static bool connectedAndReady => connected;
	public static bool inRoom => room != null;
	public static bool isMasterClient { get; private set; }
	public static Room room { get; private set; }
	public static PhotonPlayer[] playerList => players.ToArray();

	public static bool offlineMode
	{
		get { return offline; }
		set
		{
			offline = value;
			if (value) { connectRequest++; connected = true; Engine.Broadcast("OnConnectedToMaster"); }
		}
	}

	// The server answers on a later frame; a disconnect before then cancels it.
	public static void ConnectUsingSettings(string version)
	{
		int request = ++connectRequest;
		Engine.Later(() => {
			if (request != connectRequest) return;
			connected = true;
			Engine.Broadcast("OnConnectedToMaster");
		});
	}

	/// <summary>
	/// Always reports failure at once, as if no room were open, where Photon may join a room.
	/// </summary>
	public static void JoinRandomRoom(ExitGames.Client.Photon.Hashtable props, int maxPlayers) => Engine.Broadcast("OnPhotonRandomJoinFailed");

	public static void CreateRoom(string roomName, RoomOptions options, TypedLobby lobby)
	{
		// The arguments are ignored and both callbacks come at once, where Photon answers on a
		// later frame from the server.
		room = new Room();
		isMasterClient = true;
		players.Clear();
		players.Add(player);
		Engine.Broadcast("OnCreatedRoom");
		Engine.Broadcast("OnJoinedRoom");
	}

	public static void LeaveRoom() { room = null; isMasterClient = false; players.Clear(); }

	public static void Disconnect() { LeaveRoom(); connected = false; connectRequest++; }

	public static void DestroyAll() { }

	public static int AllocateViewID() => nextViewID++;

	public static void UnAllocateViewID(int viewID) { }

	public static PhotonPlayer AddTestPlayer()
	{
		PhotonPlayer p = new PhotonPlayer(nextPlayerID++);
		players.Add(p);
		Engine.Broadcast("OnPhotonPlayerConnected", p);
		return p;
	}

	public static void RemoveTestPlayer(PhotonPlayer p)
	{
		players.Remove(p);
		Engine.Broadcast("OnPhotonPlayerDisconnected", p);
	}

	public static void Clear()
	{
		Disconnect();
		offline = false;
		nextViewID = 1000;
		nextPlayerID = 2;
	}
}

public class PhotonView : MonoBehaviour
{
	public int viewID;
	public bool isMine;

	public void RPC(string methodName, PhotonTargets target, params object[] args)
	{
		// Methods run at once and on this client only; targets meant for others do nothing, and no
		// call reaches the test players.
		if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered
			|| (target == PhotonTargets.MasterClient && !PhotonNetwork.isMasterClient)) return;
		foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
			foreach (MethodInfo m in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (m.Name != methodName || !m.IsDefined(typeof(UnityEngine.RPC), true) || m.GetParameters().Length != args.Length) continue;
				try { m.Invoke(mb, args); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			}
	}
}

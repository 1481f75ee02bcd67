/*
 * Coordinates an online race over Photon RPCs. When the room is full it sends this player's name
 * and picture, and the master picks a map for all clients to load. Each client then reports ready;
 * once the ready count matches the player count, the master picks an effect and every client
 * starts the countdown. Avatars are spawned under a shared view id and built from serialized car
 * data. Win and lose calls decide each client's result by comparing the sender's id with this
 * client's own id.
 */
using UnityEngine;

public class MnClient : SingletonP<MnClient>
{
        public int myID;
        public int myIndex;
        public int playerCount;
        public int readyCount;

        public void PlayerConnected ()
        {
                MnDebug.ins.Log("PlayerConnected");
                // The count is taken from the room's player list, so it includes this player.
                playerCount = PhotonNetwork.playerList.Length;
                if(playerCount == MnPhoton.ins.maxPlayers)
                {
                        AllConnected();
                }
        }

        public void AllConnected ()
        {
                MnDebug.ins.Log("AllConnected");
                MnRoom.ins.GameFound();
                // Reset before any ReadyCall can arrive for the new game.
                readyCount = 0;
                if(PhotonNetwork.inRoom)
                {
                        // The picture is sent as JPG bytes because RPC arguments must be
                        // serializable.
                        photonView.RPC("OpInfo", PhotonTargets.Others,
                                MnPlayer.ins.playerSave.pName, MnPlayer.ins.profile.pPic.EncodeToJPG());
                }
                if(PhotonNetwork.isMasterClient)
                {
                        // Only the master chooses the map, so every client loads the same level.
                        photonView.RPC("LoadLevel", PhotonTargets.All, MnAssets.ins.SelectMap());
                }
        }

        public void ClientReady ()
        {
                MnDebug.ins.Log("ClientReady");
                // Buffered so that clients joining later still receive every ready call.
                photonView.RPC("ReadyCall", PhotonTargets.AllBuffered);
        }

        [RPC]
        void ReadyCall ()
        {
                if(MnRoom.ins.raceMode == RaceMode.OnlineRace)
                {
                        MnDebug.ins.Log("ReadyCall");
                        // Each client counts every ReadyCall it receives; with two players the
                        // second call makes readyCount 2 and triggers AllReady.
                        readyCount++;
                        if(readyCount == playerCount)
                        {
                                AllReady();
                        }
                }
        }

        public void AllReady ()
        {
                MnDebug.ins.Log("AllReady");
                if(PhotonNetwork.isMasterClient)
                {
                        photonView.RPC("SetEffect", PhotonTargets.AllBuffered, MnRoad.ins.SelectEffect());
                }
                MnRace.ins.StartCounter();
        }

        public void SpawnAvatar ()
        {
                // The master takes slot 0 and any other client slot 1, so only two slots are used.
                myIndex = 0;
                if(!PhotonNetwork.isMasterClient)
                {
                        myIndex = 1;
                }
                myID = PhotonNetwork.AllocateViewID();
                // Buffered so the spawn is replayed for clients joining later; every client
                // receives the same allocated id.
                photonView.RPC("SpawnAvatar", PhotonTargets.AllBuffered, myIndex, myID);
        }

        [RPC]
        void SpawnAvatar (int index, int playerID)
        {
                MnDebug.ins.Log("SpawnAvatar: " + playerID + "_index: " + index);
                GameObject car = MnRace.ins.SpawnCar(index);
                PhotonView view = car.GetComponent<PhotonView>();
                // The spawned car's own view id is freed and replaced with the sender's id, so the
                // car has the same PhotonView id on every client.
                PhotonNetwork.UnAllocateViewID(view.viewID);
                view.viewID = playerID;
        }

        public void AvatarBuilder ()
        {
                AssetCarSave myCarSave = (AssetCarSave)MnAssets.ins.carSaves.GetByID(MnPlayer.ins.playerSave.lastCar);
                BuilderData data = new BuilderData(myCarSave);
                // Sends this player's last car setup, serialized to bytes, so every client builds
                // the car in this player's slot.
                photonView.RPC("AvatarBuilder", PhotonTargets.AllBuffered, myIndex, StSerializer.SerializeObj(data));
        }

        [RPC]
        void AvatarBuilder (int index, byte[] data)
        {
                BuilderData builderData = (BuilderData)StSerializer.DeserializeObj(data);
                MnRace.ins.BuildCar(index, builderData);
        }

        public void DestroyAvatar (int ID)
        {
                // Called locally rather than as an RPC; the destroyed avatar's id is treated as
                // the loser, so this client wins unless the id is its own.
                LoseCall(ID);
                MnDebug.ins.Log("Destroy ID: " + ID);
                MnRace.ins.DestroyOpponent();
        }

        public void ClientWin ()
        {
                photonView.RPC("WinCall", PhotonTargets.All, myID);
        }

        public void ClientLose ()
        {
                photonView.RPC("LoseCall", PhotonTargets.All, myID);
        }

        [RPC]
        void WinCall (int ID = -1)
        {
                MnDebug.ins.Log("WinCall ID: " + ID);
                if(MnRace.ins.isRacing)
                {
                        if(ID == myID)
                        {
                                MnDebug.ins.Log("WIN");
                                MnScorePanel.ins.Status(true);
                        }
                        else
                        {
                                MnDebug.ins.Log("LOSE");
                                MnScorePanel.ins.Status(false);
                        }
                }
        }

        [RPC]
        void LoseCall (int ID = -1)
        {
                MnDebug.ins.Log("LoseCall ID: " + ID);
                if(MnRace.ins.isRacing)
                {
                        if(ID != myID)
                        {
                                MnDebug.ins.Log("WIN");
                                MnScorePanel.ins.Status(true);
                        }
                        else
                        {
                                MnDebug.ins.Log("LOSE");
                                MnScorePanel.ins.Status(false);
                        }
                }
        }

        [RPC]
        void OpInfo (string opName, byte[] opSprite)
        {
                MnRoom.ins.SetOpponentInfo(opName, opSprite);
        }

        [RPC]
        void LoadLevel (byte levelNo)
        {
                StartCoroutine(RoomSelection.ins.StartLoad(levelNo));
        }

        [RPC]
        void SetEffect (byte efNo)
        {
                MnMainCam.ins.SetEffect(efNo);
        }
}

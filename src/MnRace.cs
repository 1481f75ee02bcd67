/*
 * Runs a race scene. Start spawns the local car through MnClient and then branches on raceMode: a
 * solo run, a bot race, or the online flow. A countdown sets isRacing, and a distance coroutine
 * tracks the gap to the opponent until it reaches targetDistance; the sign of the gap decides win
 * or loss through MnClient. RaceEnded turns the run into distance, near-miss and score figures,
 * pauses, hides the controls and disconnects. racingCars is reordered so index 0 holds the leader.
 */
using UnityEngine;
using System.Collections;

public class MnRace : Singleton<MnRace>
{
	public Transform[] spawnPoints;

	public bool isPaused;

	public bool isRacing;
	public float distance;
	public float startTimer=3f;
	public float targetDistance=500f;

	public RacingCar player;
	public RacingCar opponent;
	public RacingCar[] racingCars;

	public float totalDistance;
	public float topSpeed;
	public int nearMiss;
	public int score;
	public int totalReward;

	public void RaceEnded(bool win)
	{
		isRacing = false;
		OnGamePause (true);
		// Example: z = 2000 gives totalDistance 2 and nearMiss 10. With topSpeed 120, score =
		// round((2+120+10)*0.5) = 66 and reward 330, plus twice the room price on a win.
		totalDistance = player.transform.position.z*0.001f;
		nearMiss=Mathf.RoundToInt(totalDistance*5f);
		score=Mathf.RoundToInt((totalDistance+topSpeed+nearMiss)*0.5f);
		totalReward=score*5;
		if(win){totalReward+=MnRoom.ins.price*2;}

		MnControlUI.ins.controlUI.SetActive(false);
		Messenger<bool>.Broadcast ("CarAudio", false);
		MnPhoton.ins.Disconnect ();
	}

	public void OnGamePause(bool value)
	{
		isPaused = value;
		Messenger<string, object>.Broadcast ("OnGamePause", "0", value);
	}

	void FixedUpdate()
	{
		// Keeps the peak of twice the forward velocity.
		if(topSpeed<player.velocity.z*2)
		{
			topSpeed=player.velocity.z*2;
		}
	}

	new void Awake()
	{
		base.Awake ();
		if(RoomSelection.ins)
		{
			RoomSelection.ins.FadeOut();
		}
	}

	void Start()
	{
		ClientLoaded ();
		if(MnRoom.ins.raceMode==0)
		{
			// Mode 0 makes the player its own opponent, so the measured gap is zero.
			opponent=player;
		}
		else if(MnRoom.ins.raceMode==1)
		{
			MnRoom.ins.BotRaceReady();
		}
		else if(MnRoom.ins.raceMode==2)
		{

		}
	}

	public void ClientLoaded()
	{
		ClientSpawn ();
		// ClientReady follows spawning after a 0.5 s delay.
		Invoke("ClientReady", 0.5f);
	}

	void ClientSpawn()
	{
		MnClient.ins.SpawnAvatar();
		MnClient.ins.AvatarBuilder();
	}

	void ClientReady()
	{
		MnClient.ins.ClientReady();
	}

	public GameObject SpawnCar(int index)
	{
		GameObject tempCar = Instantiate(MnAssets.ins.baseRacingCar, spawnPoints[index].position, spawnPoints[index].rotation) as GameObject;
		racingCars [index] = tempCar.GetComponent<RacingCar> ();

		// Any index other than the local one becomes the opponent, which fits a two-car race.
		if (index == MnClient.ins.myIndex)
		{
			player = racingCars[index];
		}
		else
		{
			opponent=racingCars[index];
		}
		return tempCar;
	}
	
	public void BuildCar(int index, BuilderData builderData)
	{
		racingCars[index].GetComponentInChildren<BuilderAll>().BuildData(builderData);
		racingCars[index].GetComponentInChildren<BuilderAll>().BuildAll();

		GameObject temp = racingCars[index].gameObject;
		temp.GetComponent<RacingCar>().enabled = true;

		if (index == MnClient.ins.myIndex)
		{
			AddClientSide(index);
		}
	}

	public void AddClientSide(int index)
	{
		MnDebug.ins.Log ("AddClientSide");

		GameObject tempGO=racingCars[index].gameObject;
		tempGO.AddComponent<PlayerDriver>();
		tempGO.AddComponent<PlayerEffectsMain>();

		Instantiate(MnAssets.ins.mainCam);
		MnMainCam.ins.SetTarget(tempGO.transform);
		// Point 3 is the "inner" view in CamNo, so that view now sits on this car's own inner
		// camera.
		MnMainCam.ins.points[3]=tempGO.GetComponentInChildren<EffectsBody>().innerCam;
	}

	public void DestroyOpponent()
	{
		MnDebug.ins.Log ("DestroyOpponent");
		if(opponent && opponent != player){Destroy (opponent.gameObject);}
		// Falling back to the player keeps opponent non-null for DistanceMeter, which then reads a
		// zero gap.
		opponent=player;
		SetList ();
	}

	public void StartCounter()
	{
		UIGame.ins.timerLabel.gameObject.SetActive (true);
		StartCoroutine(RaceStarter());
	}

	IEnumerator RaceStarter()
	{
		startTimer=3f;
		// Shows 3, 2, 1 one second apart, then GO! for one more second.
		while(startTimer>0f)
		{
			Debug.Log(startTimer);
			UIGame.ins.timerLabel.text = startTimer.ToString("F0");
			startTimer--;
			yield return new WaitForSeconds(1f);
		}
		isRacing=true;
		UIGame.ins.timerLabel.text = "GO!";
		yield return new WaitForSeconds(1f);
		
		StartCoroutine(DistanceMeter());
		UIGame.ins.timerLabel.gameObject.SetActive (false);
		yield return null;
	}

	IEnumerator DistanceMeter()
	{
		// Stops once the gap reaches targetDistance in either direction; 500 ahead wins and 500
		// behind loses.
		while(Mathf.Abs(distance)<targetDistance)
		{
			distance = player.transform.position.z-opponent.transform.position.z;
			SetList ();
			yield return new WaitForEndOfFrame();
		}

		if(distance>0)
		{
			MnClient.ins.ClientWin();
		}
		else
		{
			MnClient.ins.ClientLose();
		}
		yield return null;
	}

	void SetList()
	{
		// A tie at 0 puts the opponent first.
		if(distance>0)
		{
			racingCars [0] = player;
			racingCars [1] = opponent;
		}
		else
		{
			racingCars [0] = opponent;
			racingCars [1] = player;
		}
	}
}

/*
 * Plays the street race flow. It covers the room search that charges a $100 fee and turns into a
 * bot race, and driving with gas, tilt and brake along with the score that this credits. It also
 * covers an online race in which the test acts as the second client, pause, slow motion, cameras
 * and reset during a race, and the results buttons. Levels seen here are 2 for the menu, 3 for the
 * garage and 4 for the race.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class RaceTests : Session
{
	[Fact]
	public void RoomNeedsMoneyAndSearchTurnsIntoBotRaceUnlessCancelled()
	{
		Do("MnMainMenu.GarageButton", "GarageRoot.SelectButtonClick", "wait 0.1");
		Assert.Equal("Reward: $200", Text("StreetReward"));
		// $99 is below the $100 fee, so joining is refused and the game stays offline in the
		// garage.
		Save.money = 99;
		Do("Street.JoinRoom", "wait 12");
		Assert.Equal("Not enough cash!", Text("PopupText"));
		Assert.Equal(0, MnRoom.ins.raceMode);
		Assert.False(PhotonNetwork.connected);
		Assert.Equal(3, Application.loadedLevel);
		Save.money = 5000;
		// Back while a search runs keeps the Waiting panel open. Only after CancelWaiting does
		// Back leave the room selection.
		Do("RoomSelection.CancelWaiting", "Street.JoinRoom", "wait 3", "Back.OnClick");
		Assert.True(On("Waiting"));
		Do("RoomSelection.CancelWaiting", "wait 15");
		Assert.Equal("Fee: $100", Text("StreetFee"));
		Do("Back.OnClick");
		Assert.True(On("GarageUI"));
		Assert.False(On("RoomSelection"));
		Assert.False(PhotonNetwork.connected);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(5000, Save.money);
		// With no opponent found, the search turns into a bot race (raceMode 1) after about 11 s
		// and takes the fee: 5000 - 100 = 4900. The race level loads 2 s later.
		Do("GarageRoot.SelectButtonClick", "Street.JoinRoom", "wait 11.1");
		Assert.Equal(1, MnRoom.ins.raceMode);
		Assert.Equal(4900, Save.money);
		Assert.StartsWith("GS", Text("OpponentName"));
		Do("wait 2");
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void BotRaceMovesCarByInputAndCreditsScore()
	{
		Do("MnMainMenu.GarageButton", "GarageRoot.SelectButtonClick", "Street.JoinRoom");
		Until(() => Text("Timer") == "1", 20);
		Assert.False(Race.isRacing);
		Until(() => Race.isRacing, 2);
		Assert.Equal("GO!", Text("Timer"));
		Do("InputCor.SetGas 1", "wait 3");
		RacingCar car = Race.player;
		Assert.True(car.velocity.z > 20 && car.transform.position.z > 20);
		// The speed label shows twice the forward velocity, rounded: a velocity of 25.3 shows as
		// "51".
		Assert.Equal((car.velocity.z * 2).ToString("F0"), Text("SpeedValue"));
		float x = car.transform.position.x;
		Do("tilt 1", "wait 0.5", "tilt 0");
		Assert.True(car.transform.position.x > x + 1);
		Do("InputCor.SetBrake 1");
		Finish();
		Assert.Equal("Loser", Text("PlayerStatus"));
		float km = car.transform.position.z * 0.001f;
		// Worked example: at 1.5 km and a topSpeed of 45, near misses are RoundToInt(7.5) = 8, and
		// the score is RoundToInt((1.5 + 45 + 8) * 0.5) = RoundToInt(27.25) = 27, paid as 27 * 5 =
		// $135.
		int score = Mathf.RoundToInt((km + Race.topSpeed + Mathf.RoundToInt(km * 5)) * 0.5f);
		Assert.True(Race.topSpeed >= 40);
		Assert.Equal(km.ToString("F2") + " KM", Text("Distance"));
		Assert.Equal(Mathf.RoundToInt(km * 5).ToString(), Text("NearMiss"));
		Assert.Equal(score.ToString(), Text("RaceScore"));
		Assert.Equal("$ " + score * 5, Text("TotalReward"));
		Assert.Equal(4900 + score * 5, Save.money);
		Assert.Equal(score, Save.tScore);
		Assert.All(Race.racingCars, c => Assert.True(!c.enabled && c.GetComponent<Rigidbody>().isKinematic));
		Assert.All(UnityEngine.Object.FindObjectsOfType<TrafficLane>(), l => Assert.False(l.enabled));
	}

	// The test plays the other client's part, as its own MnClient and MultiDriver would send it.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void OnlineRaceLocksRoomAndEndsAtTheFinishOrWhenTheOtherLeaves(bool otherLeaves)
	{
		// Console output is captured so that any logged exception fails the test.
		TextWriter console = Console.Out, log = new StringWriter();
		Console.SetOut(log);
		Do("MnMainMenu.GarageButton", "GarageRoot.SelectButtonClick", "Street.JoinRoom");
		Assert.True(PhotonNetwork.inRoom);
		// The second player fills the room, which must then be closed and hidden. The $100 fee is
		// already taken at this point.
		PhotonPlayer other = PhotonNetwork.AddTestPlayer();
		Assert.False(PhotonNetwork.room.open || PhotonNetwork.room.visible);
		Assert.Equal(4900, Save.money);
		Until(() => Race, 3);
		PhotonView client = MnClient.ins.photonView;
		// The other client's spawn and car build arrive first, but no countdown shows until its
		// ReadyCall.
		client.RPC("SpawnAvatar", PhotonTargets.All, 1, 2001);
		client.RPC("AvatarBuilder", PhotonTargets.All, 1, StSerializer.SerializeObj(new BuilderData()));
		Do("wait 1");
		Assert.False(On("Timer"));
		client.RPC("ReadyCall", PhotonTargets.All);
		Until(() => Race.isRacing, 4);
		Assert.Equal(2, MnRoom.ins.raceMode);
		MultiDriver stream = Race.opponent.GetComponent<MultiDriver>();
		// Each send hands the opponent's MultiDriver a reading stream that holds 1f and the
		// opponent's current velocity, as the other client would send them.
		Action send = () => stream.OnPhotonSerializeView(new PhotonStream(false, new object[] { 1f, Race.opponent.velocity }), new PhotonMessageInfo());
		Do("InputCor.SetBrake 1");
		// Braking until distance is below -20 lets the opponent pull ahead. If the other player
		// then leaves, the player still wins and gets $200 on top.
		Until(() => { send(); return Race.distance < -20; }, 5);
		if (otherLeaves) PhotonNetwork.RemoveTestPlayer(other);
		Until(() => { send(); return !Race.isRacing; }, 60);
		Finish();
		Console.SetOut(console);
		Assert.DoesNotContain("Exception", log.ToString());
		Assert.Equal(otherLeaves ? "Winner" : "Loser", Text("PlayerStatus"));
		Assert.Equal(Race.score * 5 + (otherLeaves ? 200 : 0), Race.totalReward);
		Assert.Equal(4900 + Race.totalReward, Save.money);
	}

	[Fact]
	public void PauseSlowMotionCameraAndControlsInRace()
	{
		StartBotRace();
		Do("InputCor.SetGas 1", "MnControlUI.PauseButton");
		Assert.Equal(0, Time.timeScale);
		Do("SettingsMenu.SetControlType button", "SettingsMenu.SetLayout right");
		Assert.Equal(Control.Other, MnInput.ins.control);
		Assert.True(On("SteerButtons") && On("PedalsLeft"));
		Assert.False(On("TiltHint") || On("PedalsRight"));
		Do("MnControlUI.PauseButton", "wait 0.5");
		Assert.Equal(1, Time.timeScale);
		Do("UIGame.ToggleSlowMo", "wait 2");
		// Slow motion runs at 0.4. Its meter must be near 0.6 after 2 s, and normal speed must be
		// back by 5.1 s.
		Assert.Equal(0.4f, Time.timeScale);
		Assert.InRange(UIGame.ins.slowMo.fill.fillAmount, 0.58f, 0.62f);
		Do("wait 3.1");
		Assert.Equal(1, Time.timeScale);
		// Four presses cycle through back, top and inner, and then return to normal.
		foreach (string cam in new[] { "back", "top", "inner", "normal" })
		{
			Do("MnControlUI.NextCam");
			Assert.Equal(cam, Save.cam);
		}
		MnRace race = Race;
		// Reset, pause and Reset again leave a new MnRace that races once more, and the gas held
		// since before the pause drives it past 10.
		Do("MnControlUI.Reset", "MnControlUI.PauseButton", "MnControlUI.Reset");
		Assert.NotSame(race, Race);
		Until(() => Race.isRacing, 5);
		Do("wait 1");
		Assert.True(Race.player.velocity.z > 10);
	}

	[Theory]
	[InlineData("HomeButton", 2)]
	[InlineData("GarageButton", 3)]
	public void ResultsButtonsLoadTheirLevels(string button, int level)
	{
		Do("MnMainMenu.SocialLogin");
		StartBotRace();
		Do("InputCor.SetBrake 1");
		Finish();
		// Only the button's own output is captured, so the social login made before the race is
		// not counted.
		TextWriter console = Console.Out, log = new StringWriter();
		Console.SetOut(log);
		Do("MnScorePanel." + button);
		Console.SetOut(console);
		Assert.Equal(level, Application.loadedLevel);
		Assert.Equal("$" + Save.money, Text("Money"));
		// The menu that was left hears the social login no more; the new one logs in again.
		Assert.Equal(level == 2 ? 1 : 0, log.ToString().Split("Player Connected").Length - 1);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AgainPaysAndWaitsForTheNextRaceUnlessCancelled(bool cancel)
	{
		StartBotRace();
		// Again during a race does nothing, and the race goes on.
		Do("InputCor.SetBrake 1", "MnScorePanel.AgainButton");
		Assert.True(Race.isRacing);
		Finish();
		int money = Save.money;
		MnRace race = Race;
		Do("MnScorePanel.AgainButton");
		Assert.False(On("Results"));
		Assert.Equal("Searching...", Text("OpponentName"));
		if (cancel)
		{
			// Cancelling and going back returns to the menu with no fee taken.
			Do("wait 2", "RoomSelection.CancelWaiting", "Back.OnClick", "wait 15");
			Assert.Equal(2, Application.loadedLevel);
			Assert.Equal(money, Save.money);
			return;
		}
		// Without cancelling, the search becomes a bot race after 11.1 s, charges the $100 fee and
		// starts a new MnRace.
		Do("wait 11.1");
		Assert.Equal(money - 100, Save.money);
		Until(() => Race && Race != race && Race.isRacing, 10);
	}
}

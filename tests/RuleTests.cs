/*
 * Checks the driving and game rules one at a time. These are gear shifts and braking, speed caps
 * taken from body stats, and bot gas and steering against its sensors. They also cover random map
 * and effect fallbacks, traffic spawning and spacing, car save arrays that grow on purchase,
 * premium, and saves that lack fields. Most tests start a bot race through Session, then change
 * live fields between single frames and read the result.
 */
#pragma warning disable SYSLIB0050
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using UnityEngine;
using Xunit;

public class RuleTests : Session
{
	/// <summary>
	/// Reads the private curGear field by reflection. If that field is renamed, GetField returns
	/// null and every gear check throws.
	/// </summary>
	static int Gear(RacingCar car) { return (int)typeof(RacingCar).GetField("curGear", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(car); }

	[Fact]
	public void CarShiftsUpAndDownAndBrakesTowardMinSpeed()
	{
		StartBotRace();
		RacingCar car = Race.player;
		Do("InputCor.SetGas 1");
		Until(() => Gear(car) == 2, 5);
		// Full gas must reach gear 2 at a forward speed of 25 to 26 and gear 3 at 37.5 to 38.5.
		Assert.InRange(car.velocity.z, 25, 26);
		Until(() => Gear(car) == 3, 8);
		Assert.InRange(car.velocity.z, 37.5f, 38.5f);
		float v0 = car.velocity.z;
		Do("InputCor.SetBrake 1", "wait 0.3");
		// The ratio measures the gap above minSpeed. With v0 = 38 and a minSpeed of 10, a ratio of
		// 0.55 to 0.7 after 0.3 s means a speed of 25.4 to 29.6.
		Assert.InRange((car.velocity.z - car.minSpeed) / (v0 - car.minSpeed), 0.55f, 0.7f);
		Until(() => Gear(car) == 1, 5);
		Assert.InRange(car.velocity.z, 20, 22.5f);
		Do("wait 3");
		Assert.InRange(car.velocity.z, car.minSpeed, car.minSpeed + 2);
	}

	[Fact]
	public void CarSpeedIsBoundByItsBodyStats()
	{
		StartBotRace();
		foreach (RacingCar c in Race.racingCars)
		{
			AssetBody body = c.GetComponentInChildren<AssetBody>();
			// Each car's caps come from its body. A body speed of 0.2 gives maxSpeed 50 * 1.2 =
			// 60, and a body acceleration of 0.5 gives 0.2 * 1.5 = 0.3.
			Assert.Equal(50 * (1 + body.speed), c.maxSpeed, 3);
			Assert.Equal(0.2f * (1 + body.acceleration), c.acceleration, 3);
		}
		RacingCar car = Race.player;
		Do("InputCor.SetGas 1");
		// Both the Rigidbody and the car's own velocity field are set, so the car starts 0.5 below
		// its cap, and five seconds of gas must not take it past the cap.
		car.GetComponent<Rigidbody>().velocity = car.velocity = new Vector3(0, 0, car.maxSpeed - 0.5f);
		Do("wait 5");
		Assert.InRange(car.velocity.z, car.maxSpeed - 0.5f, car.maxSpeed);
	}

	[Fact]
	public void TopGearStaysOnTheLastShiftSpeed()
	{
		StartBotRace();
		RacingCar car = Race.player;
		// A maxSpeed of 250 lifts the cap above the 240 set below, so the gear can reach the last
		// entry of gearPassSpeeds while speed still grows.
		car.maxSpeed = 250;
		Do("InputCor.SetGas 1");
		car.GetComponent<Rigidbody>().velocity = car.velocity = new Vector3(0, 0, 240);
		Do("wait 3");
		Assert.Equal(car.gearPassSpeeds.Length - 1, Gear(car));
		Assert.True(car.velocity.z > 240);
	}

	[Fact]
	public void BotBrakesWhenBlockedAndKeepsOutOfOccupiedSide()
	{
		StartBotRace();
		BotDriver bot = Find<BotDriver>();
		// Each single frame lets the bot read its sensors. Open road gives full gas, while a guide
		// range of 10 or one hit on colBr gives brake.
		Engine.Frame();
		Assert.Equal(1, bot.gas);
		bot.guide.maxRangeOfAll = 10;
		Engine.Frame();
		Assert.Equal(-1, bot.gas);
		bot.guide.maxRangeOfAll = 75;
		bot.colBr.colCount = 1;
		Engine.Frame();
		Assert.Equal(-1, bot.gas);
		bot.colBr.colCount = bot.colL.colCount = 0;
		// A target 3 to the left steers left (dir -1) unless the left sensor counts a hit. A
		// blocked right side likewise stops a turn to the right.
		bot.guide.targetX = bot.transform.position.x - 3;
		Engine.Frame();
		Assert.Equal(-1, bot.dir);
		bot.colL.colCount = 1;
		Engine.Frame();
		Assert.Equal(0, bot.dir);
		bot.guide.targetX = bot.transform.position.x + 3;
		bot.colR.colCount = 1;
		Engine.Frame();
		Assert.Equal(0, bot.dir);
	}

	[Fact]
	public void MapAndEffectFallBackWhenNoRollHits()
	{
		StartBotRace();
		// Zeroed level weights and effect ratios make every roll miss. The check repeats 20 times
		// because the selection is random.
		MnAssets.ins.levels = new byte[7];
		MnRoad.ins.effectsRatio = new int[3];
		for (int i = 0; i < 20; i++)
		{
			Assert.Equal(MnAssets.ins.mapMin, MnAssets.ins.SelectMap());
			Assert.Equal(0, MnRoad.ins.SelectEffect());
		}
	}

	// A parked car holds each spawn point, so nothing spawns. Then the bot gets the player's body, so only traffic
	// makes a gap: the race ends because the bot meets it.
	[Fact]
	public void RoadPiecesTrafficAndTheBotMeetOnTheRoad()
	{
		DBM0 bodies = MnAssets.ins.dbParts.db0[0];
		// The body list is cut to its first entry before the race starts, which is how the bot
		// comes to share the player's body.
		bodies.assets = new[] { bodies.assets[0] };
		StartBotRace();
		BotDriver bot = Find<BotDriver>();
		Do("InputCor.SetGas 1");
		TrafficSpawnPoint[] points = Find<TrafficSpawner>().spawnPoints;
		GameObject[] parked = new GameObject[points.Length];
		for (int i = 0; i < points.Length; i++)
		{
			parked[i] = (GameObject)UnityEngine.Object.Instantiate(MnAssets.ins.dbTraffic.assets[0].gameObject, points[i].transform.position, Quaternion.identity);
			parked[i].transform.SetParent(points[i].transform);
			parked[i].GetComponent<TrafficCar>().enabled = false;
		}
		HashSet<TrafficCar> before = new HashSet<TrafficCar>(UnityEngine.Object.FindObjectsOfType<TrafficCar>());
		Do("wait 5");
		// While each spawn point holds a parked car, no new traffic car may appear, and each point
		// must count one.
		Assert.Subset(before, new HashSet<TrafficCar>(UnityEngine.Object.FindObjectsOfType<TrafficCar>()));
		Assert.All(points, p => Assert.Equal(1, p.count));
		// Lifting the parked cars 50 up must empty every point's count within one frame.
		foreach (GameObject car in parked) car.transform.position += new Vector3(0, 50, 0);
		Engine.Frame();
		Assert.All(points, p => Assert.Equal(0, p.count));
		foreach (GameObject car in parked) UnityEngine.Object.Destroy(car);
		bool botBraked = false;
		int frame = 0;
		Until(() => {
			botBraked |= bot.gas == -1;
			// The costly checks run only every 25th frame, while botBraked and the stop condition
			// are checked every frame.
			if (++frame % 25 != 0) return !Race.isRacing;
			RacingCar last = Race.racingCars[1];
			Assert.InRange(UnityEngine.Object.FindObjectsOfType<Road>().Length, 2, 6);
			TrafficCar[] traffic = UnityEngine.Object.FindObjectsOfType<TrafficCar>();
			Assert.All(traffic, t => Assert.True(t.transform.position.z > last.transform.position.z - 60));
			// Two traffic cars whose x differ by at most 1 must be at least 4.5 apart in z.
			foreach (TrafficCar a in traffic)
				foreach (TrafficCar b in traffic)
					Assert.True(a == b || Mathf.Abs(a.transform.position.x - b.transform.position.x) > 1 || Mathf.Abs(a.transform.position.z - b.transform.position.z) >= 4.5f);
			return !Race.isRacing;
		}, 120);
		Assert.True(botBraked);
		Assert.Equal("Winner", Text("PlayerStatus"));
	}

	[Fact]
	public void PartArraysGrowFromNothingAndReadFalsePastTheEnd()
	{
		Do("MnMainMenu.GarageButton", "GarageRoot.SetColorPanel");
		ColorButton[] buttons = GarageRoot.ins.colorButtons.colorButtons;
		// paints stays null until the first purchase. Buying index 1 grows it to length 2 and
		// index 3 to length 4, and buttons past its end show as locked.
		Assert.Null(GarageRoot.ins.lastCarSave.paints);
		Assert.True(buttons[1].lockIcon.activeSelf);
		Do("ColorButton#2.Select", "GarageRoot.BuyButtonClick");
		Assert.Equal(new[] { false, true }, GarageRoot.ins.lastCarSave.paints);
		Assert.True(buttons[3].lockIcon.activeSelf);
		Do("ColorButton#4.Select", "GarageRoot.BuyButtonClick");
		Assert.Equal(new[] { false, true, false, true }, GarageRoot.ins.lastCarSave.paints);
		Assert.False(buttons[3].lockIcon.activeSelf);
	}

	[Fact]
	public void PremiumOpensTierCarsAndRoomsWithoutFee()
	{
		Save.premium = 1;
		Save.money = 50;
		Do("MnMainMenu.GarageButton", "GaragePoint.SwapBody 1");
		Assert.True(On("SelectButton"));
		Assert.Equal(1, Save.lastCar);
		Do("GaragePoint.SwapBody 2");
		Assert.True(On("BuyButton"));
		Do("GaragePoint.SwapBody 1", "GarageRoot.SelectButtonClick", "Street.JoinRoom", "wait 13");
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(50, Save.money);
		Assert.False(On("Popup"));
	}

	[Fact]
	public void SavesWithoutAFieldKeepItsDefault()
	{
		SerializationInfo info = new SerializationInfo(typeof(PlayerSave), new FormatterConverter());
		info.AddValue("pName", "Old");
		info.AddValue("money", 42);
		// A save that holds only pName and money must leave every other field at the default
		// listed below, in the same order.
		PlayerSave p = new PlayerSave(info, new StreamingContext());
		Assert.Equal(new object[] { "Old", 42, 0, 0L, 0, (byte)0, true, true, "normal", "gyro", "left", "medium" },
			new object[] { p.pName, p.money, p.tScore, p.pTime, p.premium, p.lastCar, p.music, p.effects, p.cam, p.control, p.layout, p.quality });
		info = new SerializationInfo(typeof(AssetCarSave), new FormatterConverter());
		info.AddValue("owned", true);
		info.AddValue("paints", new[] { false, true });
		AssetCarSave c = new AssetCarSave(info, new StreamingContext());
		Assert.True(c.owned && c.paints[1]);
		// Fields missing from the car save give 0 and null arrays.
		Assert.True(c.lastColor == 0 && c.wheels == null && c.decals == null);
	}
}

/*
 * Session, the base of the test classes, finds objects and labels by name, steps frames until a
 * condition holds, and starts or finishes a bot race. MenuTests uses it on the main menu: the
 * fresh player and its reload, settings, language, premium expiry, purchases, video rewards, and
 * Facebook and leaderboard login.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public abstract class Session : Play
{
	protected static MnRace Race { get { return MnRace.ins; } }
	protected static bool On(string name) { return UnityEngine.Object.FindObjectsOfType<Transform>().Any(t => t.name == name); }
	/// <summary>
	/// The condition is checked before each frame, so one that is already true costs no frame.
	/// Otherwise each frame adds Engine.FrameTime, and the test fails once the summed time reaches
	/// seconds.
	/// </summary>
	protected static void Until(Func<bool> done, float seconds = 120)
	{
		for (float t = 0; !done(); t += Engine.FrameTime)
		{
			Assert.True(t < seconds, "timed out");
			Engine.Frame();
		}
	}
	protected static void StartBotRace()
	{
		Do("MnMainMenu.GarageButton", "GarageRoot.SelectButtonClick", "Street.JoinRoom");
		// Race is tested for presence before isRacing because no MnRace exists while the room is
		// still being joined.
		Until(() => Race && Race.isRacing, 20);
	}
	// Race to the end and let the results panel count up and credit.
	protected static void Finish()
	{
		Until(() => !Race.isRacing && MnScorePanel.ins.panel.activeSelf);
		Do("wait 6");
	}
}

public class MenuTests : Session
{
	[Fact]
	public void FirstStartGivesFreshPlayerAndNextStartLoadsIt()
	{
		Assert.Equal("$5000", Text("Money"));
		string name = Text("PlayerName");
		Assert.Matches("^GS[0-9]+$", name);
		Assert.Equal("$2000", Text("PremiumPrice"));
		Assert.Equal("$5000", Text("VIPPrice"));
		Assert.True(On("FacebookConnect") && On("SocialConnect"));
		Assert.False(On("Rankboard"));
		// Money is set straight on the save. Restart quits, which writes the save, so the next
		// start must show $777 and the same generated name.
		Save.money = 777;
		Restart();
		Assert.Equal("$777", Text("Money"));
		Assert.Equal(name, Text("PlayerName"));
	}

	[Fact]
	public void SavesWrittenAtQuitAreReadBack()
	{
		Do("MusicOn.OnClick", "Quality.Select low", "MnMainMenu.GarageButton", "GaragePoint.SwapBody 1", "GarageRoot.BuyButtonClick", "GarageRoot.SetColorPanel", "ColorButton#2.Select", "GarageRoot.BuyButtonClick");
		Restart();
		Assert.Equal("$1700", Text("Money"));
		Assert.True(On("MusicOff"));
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Do("MnMainMenu.GarageButton");
		Assert.Equal("Runner", Text("CarName"));
		Assert.True(On("SelectButton"));
		AssetCarSave car = (AssetCarSave)MnAssets.ins.carSaves.GetByID(1);
		Assert.True(car.owned && car.paints[1]);
		Assert.Equal(1, car.lastColor);
	}

	[Fact]
	public void SettingsReachSoundAndQualityAndResetShowsFreshPlayer()
	{
		Do("MusicOn.OnClick", "EffectsOn.OnClick", "Quality.Select low");
		Assert.True(MnSound.ins.musicSource.GetComponent<AudioSource>().mute);
		// Level 4 is the race level. With effects switched off, this call must leave carEffect
		// false.
		MnSound.ins.OnLevelWasLoaded(4);
		Assert.False(MnSound.ins.carEffect);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		// The video reward changes the save before ResetGame, which must still bring back $5000
		// and a new name and must remove the stored PlayerSave preference.
		Do("MnMainMenu.WatchVideo");
		string name = Save.pName;
		Do("SettingsWindow.ResetGame");
		Assert.Equal("$5000", Text("Money"));
		Assert.NotEqual(name, Text("PlayerName"));
		Assert.Null(StPlayerPrefs.Get("PlayerSave"));
	}

	[Fact]
	public void ChosenLanguageShowsNowAndAtTheNextStart()
	{
		Save.money = 0;
		// KLINGON is chosen after GERMAN, yet the popup text here and after Restart stays German.
		Do("Language.Select GERMAN", "Language.Select KLINGON", "Premium.TryBuy");
		Assert.Equal("Nicht genug Geld!", Text("PopupText"));
		Restart();
		Do("VIP.TryBuy");
		Assert.Equal("Nicht genug Geld!", Text("PopupText"));
	}

	[Fact]
	public void PremiumLastsThirtyDaysAndEndsAtStartWhenExpired()
	{
		Do("Premium.TryBuy");
		Assert.Equal(1, Save.premium);
		Assert.Equal("$3000", Text("Money"));
		Assert.Equal("Premium", MnMainMenu.ins.memberSprite.sprite2D.name);
		// Premium runs 30 days from purchase. The $5000 less the $2000 price leaves $3000.
		Assert.InRange((DateTime.FromBinary(Save.pTime) - DateTime.Now).TotalDays, 29.99, 30);
		// An expiry two days in the past must end premium at the next start. With $3000, the $5000
		// VIP is then refused.
		Save.pTime = DateTime.Now.AddDays(-2).ToBinary();
		Restart();
		Assert.Equal(0, Save.premium);
		Assert.Equal("Your premium membership has ended.", Text("PopupText"));
		Do("VIP.TryBuy");
		Assert.Equal("Not enough cash!", Text("PopupText"));
		Assert.Equal(0, Save.premium);
	}

	[Fact]
	public void PurchaseAddsRewardOnlyWhenPaid()
	{
		// Purchases answer unpaid until AnswerPaidForTest(true), so none of these three commands
		// may change the $5000.
		Do("Cash10000.OnClick", "Cash10000.OnSuccess", "MnPlayer.AddMoney 100000");
		Assert.Equal(5000, Save.money);
		UM_InAppPurchaseManager.AnswerPaidForTest(true);
		Do("Cash10000.OnClick", "wait 1.1");
		Assert.Equal("$15000", Text("Money"));
		Assert.Equal("+$10000", Text("PopupText"));
	}

	[Fact]
	public void VideoFacebookSocialAndLeaderboardShowOnTheMenu()
	{
		// A skipped video pays nothing, and a finished one pays $200.
		Advertisement.AnswerForTest(ShowResult.Skipped);
		Do("MnMainMenu.WatchVideo");
		Assert.Equal("$5000", Text("Money"));
		Advertisement.AnswerForTest(ShowResult.Finished);
		Do("MnMainMenu.WatchVideo");
		Assert.Equal("$5200", Text("Money"));
		Do("MnMainMenu.FacebookLogin");
		Assert.Equal("Facebook Player", Text("PlayerName"));
		Assert.False(On("FacebookConnect"));
		Assert.True(MnPlayer.ins.profile.fbLog);
		// The stub ranks any leaderboard that holds a score as 1, so the submitted 900 must show
		// as rank 1 and reach Save.tScore.
		UM_GameServiceManager.instance.SubmitScore("Leaderboard", 900);
		Do("MnMainMenu.CheckLeaderBoard");
		Assert.Equal("Local Player", Text("PlayerName"));
		Assert.False(On("SocialConnect"));
		Assert.Equal("1", Text("Rank"));
		Assert.Equal("900", Text("Score"));
		Assert.Equal(900, Save.tScore);
	}
}

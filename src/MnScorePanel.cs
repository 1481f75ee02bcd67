/*
 * End-of-race result panel. Status reports the outcome to MnRace, fills in the room, player and
 * opponent details, and applies winner and loser styling when the room has a price. It then opens
 * the panel and starts SetupValues. That coroutine counts each stat up from zero in turn, one
 * second apiece on unscaled time, may show an ad, and only then credits the reward and score to
 * the player and fades in the buttons.
 */
using UnityEngine;
using System.Collections;

public class MnScorePanel : Singleton<MnScorePanel> 
{	
	public GameObject panel;
	public Color winColor;
	public Color winOut;
	public Color loseColor;
	public Color loseOut;
	
	public GameObject playerObject;
	public GameObject opponentObject;
	
	public UI2DSprite playerSprite;
	public UI2DSprite opponentSprite;
	public UILabel playerName;
	public UILabel opponentName;
	
	public UILabel playerStatus;
	public UILabel opponentStatus;
	public UILocalize playerStatusLocalize;
	public UILocalize opponentStatusLocalize;
	
	public UI2DSprite roomSprite;
	
	public Sprite loseWindow;
	public UI2DSprite windowPlayer;
	public UI2DSprite windowOpp;
	
	public UILabel distance;
	public UILabel topSpeed;
	public UILabel nearMiss;
	public UILabel score;
	public UILabel totalReward;
	
	public AudioSource coinsAudio;
	
	public TweenAlpha playerAlpha;
	public TweenAlpha oppAlpha;
	
	bool adShown;
	
	public TweenAlpha buttonAlpha;

	public GameObject roomSelectionRoot;

	void Awake()
	{
		// Chains to the base Awake so its work still runs alongside this one.
		base.Awake();

		Debug.Log("Awake Ok");
	}

	public void Status(bool win)
	{
		Singleton<MnRace>.ins.RaceEnded(win);

		roomSprite.sprite2D = Singleton<MnRoom>.ins.roomSprite;
		roomSprite.MakePixelPerfect();

		playerSprite.sprite2D = Singleton<MnPlayer>.ins.profile.pPicS;
		playerName.text = Singleton<MnPlayer>.ins.playerSave.pName;
		opponentSprite.sprite2D = Singleton<MnRoom>.ins.opponentAvatar;
		opponentName.text = Singleton<MnRoom>.ins.opponentName;

		// A zero room price means no opponent: the opponent block is hidden and no winner or loser
		// styling is set.
		if (Singleton<MnRoom>.ins.price != 0)
		{
			opponentObject.SetActive(true);
			
			Singleton<MnDebug>.ins.Log("Status" + win);
			
			if (win)
			{
				playerStatusLocalize.key = "winner";
				
				playerStatus.color = winColor;
				playerStatus.effectColor = winOut;
				
				opponentStatusLocalize.key = "loser";
				
				opponentStatus.color = loseColor;
				opponentStatus.effectColor = loseOut;
				
				// Only the losing side's window gets the lose sprite, and only the winning side's
				// alpha tween is enabled.
				windowOpp.sprite2D = loseWindow;
				playerAlpha.enabled = true;
			}
			else
			{
				playerStatusLocalize.key = "loser";
				
				playerStatus.color = loseColor;
				playerStatus.effectColor = loseOut;
				
				opponentStatusLocalize.key = "winner";
				
				opponentStatus.color = winColor;
				opponentStatus.effectColor = winOut;
				
				windowPlayer.sprite2D = loseWindow;
				oppAlpha.enabled = true;
			}
		}
		else
		{
			opponentObject.SetActive(false);
		}

		panel.SetActive(true);
		StartCoroutine(SetupValues());

	}

	void Clear()
	{
		distance.text = string.Empty;
		topSpeed.text = string.Empty;
		nearMiss.text = string.Empty;
		score.text = string.Empty;
		totalReward.text = string.Empty;
	}

	IEnumerator SetupValues()
	{
		// Labels are blanked first, so stats not yet reached show nothing while earlier ones count
		// up.
		Clear();

		coinsAudio.Play();
		float timer, timer1;
		
		//Distance
		timer1 = timer = 0.0f;
		// Each stage runs about one second of unscaled time, so it still plays with timeScale 0 or
		// in slow motion. timer1 can pass 1 on the last frame, but Lerp clamps it, so the final
		// value equals the total. At 60 fps that is roughly 60 frames per stat.
		while (timer < 1.0f)
		{
			timer += Time.unscaledDeltaTime;
			timer1 = timer/1.0f;
			
			// F2 keeps two decimals, so 12.345 shows as 12.35 KM.
			distance.text = Mathf.Lerp(0.0f, Singleton<MnRace>.ins.totalDistance, timer1).ToString("F2") + " KM";
			
			yield return new WaitForEndOfFrame();
		}
		
		//Top Speed
		timer1 = timer = 0.0f;
		while (timer < 1.0f)
		{
			timer += Time.unscaledDeltaTime;
			timer1 = timer/1.0f;
			
			topSpeed.text = Mathf.Lerp(0.0f, Singleton<MnRace>.ins.topSpeed, timer1).ToString("F1") + " KM/H";
			
			yield return new WaitForEndOfFrame();
		}	
		
		//Near Miss
		timer1 = timer = 0.0f;
		while (timer < 1.0f)
		{
			timer += Time.unscaledDeltaTime;
			timer1 = timer/1.0f;
			
			nearMiss.text = Mathf.Lerp(0.0f, Singleton<MnRace>.ins.nearMiss, timer1).ToString("F0");
			
			yield return new WaitForEndOfFrame();
		}	
		
		//Score
		timer1 = timer = 0.0f;
		while (timer < 1.0f)
		{
			timer += Time.unscaledDeltaTime;
			timer1 = timer/1.0f;
			
			score.text = Mathf.Lerp(0.0f, Singleton<MnRace>.ins.score, timer1).ToString("F0");
			
			yield return new WaitForEndOfFrame();
		}	
		
		//Total
		timer1 = timer = 0.0f;
		while (timer < 1.0f)
		{
			timer += Time.unscaledDeltaTime;
			timer1 = timer/1.0f;
			
			totalReward.text = "$ " + Mathf.Lerp(0.0f, Singleton<MnRace>.ins.totalReward, timer1).ToString("F0");
			
			yield return new WaitForEndOfFrame();
		}
		coinsAudio.Stop();
		
		// The ad is tried only after counting finishes, and adShown limits it to once per panel
		// instance.
		TryShowAd();
		
		yield return new WaitForSeconds(0.5f);
		
		// Money and score are credited only here, after the count-up and a half-second wait, and
		// before the buttons fade in.
		Singleton<MnPlayer>.ins.AddMoney(Singleton<MnRace>.ins.totalReward);
		Singleton<MnPlayer>.ins.AddScore(Singleton<MnRace>.ins.score);

		buttonAlpha.PlayForward();
		
		yield return null;
	}

	public void HomeButton()
	{
		Singleton<MnLoader>.ins.LoadLevel("2_MainMenu", true);
	}

	public void GarageButton()
	{
		Singleton<MnLoader>.ins.LoadLevel("3_Garage", true);
	}

	public void AgainButton()
	{
		// Retrying proceeds only if MnRoom accepts entry. It spawns a room selection UI in the
		// waiting state and wires its back button to return to the main menu.
		if(Singleton<MnRoom>.ins.TryEnterRoom())
		{
			panel.SetActive(false);
			
			GameObject go = GameObject.Instantiate(roomSelectionRoot) as GameObject;
			go.SetActive(true);
			Singleton<RoomSelection>.ins.SetWaitingScreen();
			EventDelegate.Callback callback = () => {
				BackButton();
			};
			
			EventDelegate ev = new EventDelegate(callback);
			Singleton<RoomSelection>.ins.backButton.onClick.Add(ev);
		}
	}

	public void BackButton()
	{
		Singleton<MnLoader>.ins.LoadLevel("2_MainMenu", true);
	}

	/// <summary>
	/// Shows an ad at most once per panel, and only when MnUltimate reports one ready.
	/// </summary>
	bool TryShowAd()
	{
		if (!adShown && Singleton<MnUltimate>.ins.adReady)
		{
			Singleton<MnUltimate>.ins.ShowAd();
			
			adShown = true;
			
			return true;
		}
		
		return false;
	}
}

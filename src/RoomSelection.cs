/*
 * Matchmaking screen. It shows the player, switches between the room list and a waiting view for
 * the chosen room, and fills in the opponent once one is set. StartLoad keeps the panel across the
 * scene change, fades it, and then loads the race level.
 */
using UnityEngine;
using System.Collections;

public class RoomSelection : Singleton<RoomSelection> 
{
	public TweenAlpha panelAlpha;
	public GameObject rooms;
	public GameObject waiting;
	public GameObject cancelButton;
	public TweenAlpha bgAlpha;

	public UI2DSprite playerAvatar;
	public UILabel   playerName;
	
	public UI2DSprite   opponentAvatar;
	public UILabel      opponentName;
	
	public UI2DSprite  roomSprite;
	public UILabel     priceLabel;
	
	public TweenAlpha randomAlpha;
	
	public UIButton backButton;

	void OnEnable()
	{
		playerAvatar.sprite2D = Singleton<MnPlayer>.ins.profile.pPicS;
		playerName.text = Singleton<MnPlayer>.ins.playerSave.pName;
	}
	
	void HideAll()
	{
		rooms.SetActive(false);
		waiting.SetActive(false);
	}
	
	public void SetRoomSelection()
	{
		HideAll();
		rooms.SetActive(true);
	}
	public void SetWaitingScreen()
	{
		HideAll();
		
		roomSprite.sprite2D = Singleton<MnRoom>.ins.roomSprite;
		roomSprite.MakePixelPerfect();
		priceLabel.text = "$" + Singleton<MnRoom>.ins.price.ToString();
		
		waiting.SetActive(true);
	}
	public void CancelWaiting()
	{
		Singleton<MnRoom>.ins.CancelWaiting();
		SetRoomSelection();
	}

	public void SetOpponentInfo(string opName, Sprite opSprite)
	{
		// Once an opponent is set, the cancel button is hidden, so waiting can no longer be
		// cancelled from this screen.
		cancelButton.SetActive(false);
		
		opponentAvatar.sprite2D = opSprite;
		opponentName.text = opName;
		
		randomAlpha.enabled = true;
	}

	public IEnumerator StartLoad(byte levelNo)
	{
		yield return new WaitForSeconds(0.5f);
		
		// The panel is kept across the level load so it stays on screen during the change; Destroy
		// removes it afterwards.
		GameObject.DontDestroyOnLoad(panelAlpha.gameObject);
		
		bgAlpha.PlayForward();
		
		yield return new WaitForSeconds(1.0f);
		
		Singleton<MnLoader>.ins.LoadLevel((int)levelNo, false);
		
		yield return null;
	}

	public void FadeOut()
	{
		panelAlpha.enabled = true;
	}

	public void Destroy()
	{
		// This resolves to Unity's one-argument Object.Destroy, not to this method, and removes
		// the panel kept by StartLoad.
		Destroy(panelAlpha.gameObject);
	}
}

/*
 * Room entry card: 0.1 s after enabling, it appends the reward (twice the price) and the fee to
 * their labels. JoinRoom passes the room settings to MnRoom, tries to enter, then shows the
 * waiting screen.
 */
using UnityEngine;

public class InfoRoom : MonoBehaviour 
{

	public byte roomID;
	public byte premiumLevel;
	public int price;

	public UILabel reward;
	public UILabel fee;
	public UI2DSprite roomSprite;

	void OnEnable()
	{	
		Invoke("DelayedFunc", 0.1f);
	}

	void DelayedFunc()
	{
		reward.text += ": $" + (price*2).ToString();
		fee.text += ": $" + price.ToString();
	}

	public void JoinRoom()
	{
		byte g = 0;
		Singleton<MnRoom>.ins.SetupRoom(roomID, premiumLevel, price, g, roomSprite.sprite2D);
		Singleton<MnRoom>.ins.TryEnterRoom();
		Singleton<RoomSelection>.ins.SetWaitingScreen();
	}
}

/*
 * One decal option in the garage. It keeps its asset id and price, and shows lock and price
 * markers from the saved car's decal flags. Select rebuilds the car's decal, records it with
 * GarageRoot and then marks this button.
 */
using UnityEngine;

public class DecalButton : MonoBehaviour 
{	
	public UISprite sprite;
	
	public GameObject lockIcon;
	public GameObject selectIcon;
	
	int price;
	
	public GameObject priceObj;
	public UILabel priceLabel;
	
	byte assetId;
	
	public void SetButton(byte id, string spriteName)
	{
		assetId = id;
	}
	
	public void SetPrice(int value)
	{
		price = value;
		
		priceLabel.text = "$" + price;
		
		SetLocked(false);
	}
	
	/// <summary>
	/// A price of zero always hides the lock and the price, whatever value is passed.
	/// </summary>
	void SetLocked(bool value)
	{
		if (price != 0)
		{
			lockIcon.SetActive(value);
			
			priceObj.SetActive(value);
		}
		else
		{
			lockIcon.SetActive(false);
			
			priceObj.SetActive(false);
		}
	}
	
	void SetSelect()
	{
		if (!lockIcon.activeSelf)
		{
			Messenger<string, bool>.Broadcast("Toggle", "DecalButton", false);
			selectIcon.SetActive(true);
		}
	}
	
	public void Select()
	{
		Singleton<GaragePoint>.ins.SwapDecal(assetId);
		Singleton<GarageRoot>.ins.ChangeDecal(assetId);
		
		SetSelect();
	}
	
	public void UpdateButton()
	{
		// The decal is unlocked when the last car save's flag for this id is set.
		if (Singleton<GarageRoot>.ins.lastCarSave.decals.Get(assetId))
		{
			SetLocked(false);
		}
		else
		{
			SetLocked(true);
		}
	}
}

/*
 * One paint swatch in the garage. It keeps its asset id and color, and shows a price and lock
 * icon. Select repaints the displayed car, records the color with GarageRoot, and then shows the
 * select mark.
 */
using UnityEngine;

public class ColorButton : MonoBehaviour 
{	
	public UISprite sprite;
	
	public GameObject lockIcon;
	public GameObject selectIcon;
	
	int price;
	
	public GameObject priceObj;
	public UILabel priceLabel;
	
	byte assetId;
	
	public void SetColor(byte id, Color color)
	{
		assetId = id;
		sprite.color = color;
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
			// Broadcasts a Toggle message for ColorButton with false before showing this mark.
			// While locked, Select still applies the color but shows no mark.
			Messenger<string, bool>.Broadcast("Toggle", "ColorButton", false);
			selectIcon.SetActive(true);
		}
	}
	
	public void Select()
	{
		Singleton<GaragePoint>.ins.SwapColor(sprite.color);
		Singleton<GarageRoot>.ins.ChangeColor(assetId);
		
		SetSelect();
	}
	
	public void UpdateButton()
	{
		if (Singleton<GarageRoot>.ins.lastCarSave.paints.Get(assetId))
		{
			SetLocked(false);
		}
		else
		{
			SetLocked(true);
		}
	}
}

/*
 * Builds one ColorButton per color asset at Awake, parents each under this object and lets the
 * grid lay them out. Refresh and select calls are then forwarded to the buttons by asset id.
 */
using UnityEngine;

public class ColorSelect : MonoBehaviour 
{
	public GameObject colorButtonPrefab;
	public UIGrid grid;
	public ColorButton[] colorButtons;
	
	void Awake()
	{
		CreateButtons();
	}
	
	void CreateButtons()
	{
		colorButtons = new ColorButton[Singleton<MnAssets>.ins.dbColors.assets.Length];
		
		for (int i = 0, iMax = colorButtons.Length; i < iMax; i ++)
		{
			ColorButton s = ((GameObject)Instantiate(colorButtonPrefab)).GetComponent<ColorButton>();
			
			s.transform.SetParent(this.transform);
			s.transform.Reset();
			
			AssetColor a = Singleton<MnAssets>.ins.dbColors.GetByIndex(i) as AssetColor;
			
			s.SetColor(a.id, a.color);
			s.SetPrice(a.price);
			
			// Buttons are stored by asset id, not by loop index, so ids are expected to cover 0 to
			// Length-1 exactly; an out-of-range id throws.
			colorButtons[a.id] = s;
		}
		
		grid.Reposition();
	}
	
	public void UpdateButtons()
	{
		for (int i = 0, iMax = colorButtons.Length; i < iMax; i ++)
		{
			colorButtons[i].UpdateButton();
		}
	}
	
	public void SelectColor(byte id)
	{
		colorButtons[id].Select();
	}
}

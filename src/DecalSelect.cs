/*
 * Builds one DecalButton per decal asset at Awake, parents each under this object and lets the
 * grid lay them out. Refresh and select calls are then forwarded to the buttons by asset id.
 */
using UnityEngine;

public class DecalSelect : MonoBehaviour 
{
	public GameObject decalButtonPrefab;
	public UIGrid grid;
	public DecalButton[] decalButtons;
	
	void Awake()
	{
		CreateButtons();
	}
	
	void CreateButtons()
	{
		decalButtons = new DecalButton[Singleton<MnAssets>.ins.dbDecals.assets.Length];
		
		for (int i = 0, iMax = decalButtons.Length; i < iMax; i ++)
		{
			DecalButton s = ((GameObject)Instantiate(decalButtonPrefab)).GetComponent<DecalButton>();
			
			s.transform.SetParent(this.transform);
			s.transform.Reset();
			
			AssetDecal a = Singleton<MnAssets>.ins.dbDecals.GetByIndex(i) as AssetDecal;
			
			s.SetButton(a.id, a.name);
			
			s.SetPrice(a.price);
			
			// Buttons are stored by asset id, not by loop index, so ids are expected to cover 0 to
			// Length-1 exactly; an out-of-range id throws.
			decalButtons[a.id] = s;
		}
		
		grid.Reposition();
	}
	
	public void UpdateButtons()
	{
		for (int i = 0, iMax = decalButtons.Length; i < iMax; i ++)
		{
			decalButtons[i].UpdateButton();
		}
	}
	
	public void SelectDecal(byte id)
	{
		decalButtons[id].Select();
	}
}

/*
 * Garage singleton that rebuilds the displayed car through BuilderAll, using slot 0 for the body
 * and 1 for wheels, and reports body changes to GarageRoot. Start shows the player's last car.
 */
using UnityEngine;

public class GaragePoint : Singleton<GaragePoint> 
{
	public BuilderAll builderAll;
	
	void Start()
	{
		SelectBody(Singleton<MnPlayer>.ins.playerSave.lastCar);
	}
	
	public void SelectBody(byte id)
	{
		builderAll.BuildPart(0, id);
		
		Singleton<GarageRoot>.ins.ChangeCar(id);
	}
	
	public void SwapBody(int value)
	{
		// Takes a position in the body list, not an asset id, and resolves it through the dbParts
		// order.
		byte id = Singleton<MnAssets>.ins.dbParts.GetByOrder(0, value).id;
		
		builderAll.BuildPart(0, id);
		
		Singleton<GarageRoot>.ins.ChangeCar(id);
	}
	
	public void SwapWheel(byte id)
	{
		builderAll.BuildPart(1, id);	
	}

	public void SwapColor(Color color)
	{
		builderAll.BuildPaint(0, color);
	}

	public void SwapDecal(byte id)
	{
		builderAll.BuildDecal(id);	
	}
}

/*
 * Compact, serializable snapshot of a car build: a car id plus the wheel, color and decal ids.
 * BuilderAll.BuildData applies it.
 */
using System.Runtime.Serialization;

[System.Serializable]
public class BuilderData : ISerializable {

	public byte car;
	public byte wheel;
	public byte color;
	public byte decal;

	public BuilderData() {}

	/// <summary>
	/// Takes the car id from the save's id and the other choices from its last-used values.
	/// </summary>
	public BuilderData(AssetCarSave assetCarSave)
	{
		car 			= assetCarSave.id;
		wheel			= assetCarSave.lastWheel;
		color 			= assetCarSave.lastColor;
		decal 			= assetCarSave.lastDecal;
	}

	/// <summary>
	/// Reads the same four keys that GetObjectData writes. The names must stay in sync.
	/// </summary>
	public BuilderData(SerializationInfo info, StreamingContext context)
	{
		info.MyGetByte(ref car 				, 	"car");
		info.MyGetByte(ref wheel 			, 	"wheel");
		info.MyGetByte(ref color 			, 	"color");
		info.MyGetByte(ref decal 			, 	"decal");
	}
	
	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue("car" 				, 	car);
		info.AddValue("wheel" 				, 	wheel);
		info.AddValue("color" 				, 	color);
		info.AddValue("decal" 				, 	decal);
	}
}

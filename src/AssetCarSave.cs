/*
 * Holds one car's saved state: whether it is owned, the last chosen color, wheel and decal, and
 * per-item unlock flags for wheels, paints and decals. Save and Load move that state through
 * StSerializer and StPlayerPrefs under a key built from assetName and id. The ISerializable
 * constructor and GetObjectData must use the same string keys, or values saved by one are not
 * found by the other.
 */
using System.Runtime.Serialization;
using UnityEngine;

[System.Serializable]
public class AssetCarSave : AssetMain, ISerializable {

	public bool owned;
	public byte lastColor;
	public byte lastWheel;
	public byte lastDecal;
	public bool[] wheels;
	public bool[] paints;
	public bool[] decals;

	/// <summary>
	/// Sets assetName so the storage key has a fixed prefix. With id 3 the key is "CarSave_3".
	/// </summary>
	public AssetCarSave() 
	{
		assetName = "CarSave";
	}
	
	/// <summary>
	/// Deserialization constructor. It only fills the saved fields. assetName stays unset, so the
	/// object it builds is only used as a temporary source for Load.
	/// </summary>
	public AssetCarSave(SerializationInfo info, StreamingContext context)
	{
		info.MyGetBool(ref owned 			, 	"owned");
		info.MyGetByte(ref lastColor 		, 	"lastColor");
		info.MyGetByte(ref lastWheel 		, 	"lastWheel");
		info.MyGetByte(ref lastDecal 		, 	"lastDecal");
		info.MyGetObject(ref wheels			, 	"wheels");
		info.MyGetObject(ref paints 		, 	"paints");
		info.MyGetObject(ref decals 		, 	"decals");
	}
	
	public void Save()
	{
		byte[] buffer = StSerializer.SerializeObj(this);
		StPlayerPrefs.Set(assetName + "_" + id, buffer);
	}
	
	/// <summary>
	/// Copies the loaded values into this instance instead of replacing it, so existing references
	/// to this object see the restored state.
	/// </summary>
	public void Load()
	{
		byte[] buffer = StPlayerPrefs.Get(assetName + "_" + id);
		AssetCarSave obj = (AssetCarSave)StSerializer.DeserializeObj(buffer);
		if(buffer != null) {
			owned 			= obj.owned;
			lastColor 		= obj.lastColor;
			lastWheel 		= obj.lastWheel;
			lastDecal 		= obj.lastDecal;
			wheels 			= obj.wheels;
			paints 			= obj.paints;
			decals 			= obj.decals;
		}
	}
	
	/// <summary>
	/// Writes exactly the seven keys that the deserialization constructor reads back. Adding a
	/// field needs a matching entry in both places.
	/// </summary>
	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue("owned" 				, 	owned);
		info.AddValue("lastColor" 			, 	lastColor);
		info.AddValue("lastWheel" 			, 	lastWheel);
		info.AddValue("lastDecal" 			, 	lastDecal);
		info.AddValue("wheels" 				, 	wheels);
		info.AddValue("paints" 				, 	paints);
		info.AddValue("decals" 				, 	decals);
	}
}

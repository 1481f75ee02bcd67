/*
 * Decal asset and its placement data. The asset names the texture atlas to use and holds one
 * DecalInfo for each projector that BuilderDecal drives: body, front and sides.
 */
using UnityEngine;
using Edelweiss.TextureAtlas;

public class AssetDecal : AssetBaseM {

	public TextureAtlasAsset atlas;
	public DecalInfo bodyInfo;
	public DecalInfo frontInfo;
	public DecalInfo sideInfo;
}

/// <summary>
/// Where and how one projector places its decal. index -1 means no decal, and BuilderDecal then
/// removes that projector.
/// </summary>
[System.Serializable]
public class DecalInfo {
	public Vector3 position;
	public float offset;
	public int index=-1;
	public Vector3 scale=Vector3.one;
}

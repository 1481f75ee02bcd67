/*
 * Two holders of a byte id and an asset name: one a serializable plain class, the other a
 * component.
 */
using UnityEngine;

[System.Serializable]
public class AssetMain
{
	public byte id;
	public string assetName;
}

public class AssetMainM : MonoBehaviour
{
	public byte id;
	public string assetName;
}

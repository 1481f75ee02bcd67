/// <summary>
/// Wheel asset type that adds no members to AssetBaseM.
/// </summary>
public class AssetWheel : AssetBaseM {

}

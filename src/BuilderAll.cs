using UnityEngine;

/// <summary>
/// Assembles a car's look from asset ids. The per-slot builders (parts, paints, lights, decal)
/// register themselves here in their own Awake. Build methods store the chosen id or color, then
/// ask the registered builder to rebuild. BuildData only records choices from a BuilderData, so
/// BuildAll must run afterward to apply them.
/// </summary>
public class BuilderAll : MonoBehaviour {

	public byte[] parts;
	public Color[] paints;
	public byte decal;
	public BuilderPart[] builderParts;
	public BuilderPaint[] builderPaints;
	public BuilderLight[] builderLights;
	public BuilderDecal builderDecal;
	
	/// <summary>
	/// If the id is not found, nothing changes, not even the stored id.
	/// </summary>
	public void BuildPart(byte type1, byte id)
	{
		AssetMainM asset = Singleton<MnAssets>.ins.dbParts.GetByID(type1, id);
		if(!asset) return;

		parts[type1] = id;

		if(builderParts[type1])
			builderParts[type1].Build(asset);

		// Slot 0 is special. Rebuilding it also rebuilds every other part slot from its stored id
		// and every light. The loop starts at 1, so it never re-enters this branch.
		if(type1 == 0) {
			for(byte i=1; i<builderParts.Length; i++)
				BuildPart(i, parts[i]);

			for(byte i=0; i<builderLights.Length; i++)
				BuildLight(i);
		}
	}

	public void BuildLight(byte type1)
	{
		AssetMainM asset = Singleton<MnAssets>.ins.dbLights.GetByIndex(type1);
		if(!asset) return;

		if(builderLights[type1])
			builderLights[type1].Build(asset);
	}

	/// <summary>
	/// Stores the color at index type1 before applying it. builderPaints must already hold a
	/// builder at that index.
	/// </summary>
	public void BuildPaint(byte type1, Color color)
	{
		ArrayEx.Set(ref paints, type1, color);
		builderPaints[type1].Build(color);
	}

	public void BuildSound(byte type1, byte id)
	{

	}

	/// <summary>
	/// The id is stored even when no decal asset is found, and then nothing is built.
	/// </summary>
	public void BuildDecal(byte id)
	{
		decal = id;
		AssetMainM asset = Singleton<MnAssets>.ins.dbDecals.GetByID(id);
		if(!asset) return;
		builderDecal.Build(asset);
	}

	/// <summary>
	/// Optionally replaces every part id, then rebuilds through slot 0's cascade. parts needs an
	/// entry for every builderParts index.
	/// </summary>
	public void BuildPartAll(byte[] value=null)
	{
		if(value != null)
			parts = value;

		BuildPart(0, parts[0]);
	}

	public void BuildPaintAll(Color[] value=null)
	{
		if(value != null)
			paints = value;

		for(byte i=0; i<paints.Length; i++)
			BuildPaint(i, paints[i]);
	}

	public void BuildSoundAll(byte[] value=null)
	{

	}

	public void BuildDecalAll(byte value)
	{
		BuildDecal(value);
	}
	
	/// <summary>
	/// Applies parts, paints, sounds and decal in that order from the stored values.
	/// </summary>
	public void BuildAll()
	{
		BuildPartAll();
		BuildPaintAll();
		BuildSoundAll();
		BuildDecalAll(decal);
	}

	/// <summary>
	/// Fills parts[0], parts[1], paints[0] and decal only. The color byte is turned into a Color
	/// through dbColors.
	/// </summary>
	public void BuildData(BuilderData builderData)
	{
		ArrayEx.Set(ref parts, 0, builderData.car);
		ArrayEx.Set(ref parts, 1, builderData.wheel);

		Color color = (Singleton<MnAssets>.ins.dbColors.GetByID(builderData.color) as AssetColor).color;
		ArrayEx.Set(ref paints, 0, color);
		decal = builderData.decal;
	}
}

/*
 * Drives the decal projectors of one car. Awake registers this component as the parent
 * BuilderAll's builderDecal. Build swaps the atlas and then updates or removes each projector from
 * the asset's DecalInfo entries.
 */
using UnityEngine;
using Edelweiss.DecalSystem;

public class BuilderDecal : MonoBehaviour {

	public RuntimeDecalsUpdater updater;
	private DS_Decals decals;
	public DS_DecalProjector body;
	public DS_DecalProjector front;
	public DS_DecalProjector[] sides;

	void Awake()
	{
		BuilderAll builderAll = GetComponentInParent<BuilderAll>();
		builderAll.builderDecal = this;

		decals = GetComponent<DS_Decals>();
	}

	/// <summary>
	/// Expects an AssetDecal. Both side projectors reuse sideInfo, so the two sides always match.
	/// </summary>
	public void Build(AssetMainM asset)
	{
		AssetDecal decal = asset as AssetDecal;
		decals.CurrentTextureAtlasAsset = decal.atlas;

		SwapDecal(body	, decal.bodyInfo);
		SwapDecal(front	, decal.frontInfo);
		SwapDecal(sides[0]	, decal.sideInfo);
		SwapDecal(sides[1]	, decal.sideInfo);
	}

	/// <summary>
	/// With index -1 the projector is only removed from the updater. Otherwise it is activated, and
	/// placed and scaled through DefaultTransform. Its atlas rectangle and mesh offset are then set
	/// before updater.UpdateProjector applies it.
	/// </summary>
	void SwapDecal(DS_DecalProjector projector, DecalInfo info)
	{
		if(info.index != -1) {
			projector.gameObject.SetActive(true);
			DefaultTransform tr = projector.GetComponent<DefaultTransform>();
			tr.Scale(info.scale);
			tr.Position(info.position);
			projector.affectMeshes = true;
			projector.uv1RectangleIndex = info.index;
			projector.meshOffset = info.offset;
			updater.UpdateProjector(projector);
		} else {
			updater.RemoveProjector(projector);
		} 
	}
}

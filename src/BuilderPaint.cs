using UnityEngine;

/// <summary>
/// Paint slot. It registers in the parent BuilderAll.builderPaints at index type, and Build tints
/// the chosen material of each listed renderer.
/// </summary>
public class BuilderPaint : MonoBehaviour {

	public byte type;
	public MeshRenderer[] renderers;
	public byte[] matNo;

	void Awake()
	{
		BuilderAll builderAll = GetComponentInParent<BuilderAll>();
		ArrayEx.Set(ref builderAll.builderPaints, type, this);
	}

	/// <summary>
	/// matNo[i] picks which material of renderers[i] to tint, so matNo needs at least as many
	/// entries as renderers. Reading materials gives the renderer its own material instances.
	/// </summary>
	public void Build(Color color)
	{
		for(byte n=(byte)renderers.Length, i=0; i<n; i++)
			renderers[i].materials[matNo[i]].color = color;
	}
}

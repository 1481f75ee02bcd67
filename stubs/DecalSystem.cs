// Stand-in for the Edelweiss decal system, not the system itself: only what the game's scripts call.
using System.Collections.Generic;
using UnityEngine;
using Edelweiss.TextureAtlas;

namespace Edelweiss.TextureAtlas
{
	public class TextureAtlasAsset : Object { }
}

namespace Edelweiss.DecalSystem
{
	public class Decals : MonoBehaviour
	{
		public TextureAtlasAsset CurrentTextureAtlasAsset;

		public void UpdateDecalsMeshes(DecalsMesh decalsMesh)
		{
			DecalsMeshRenderer r = GetComponent<DecalsMeshRenderer>();
			if (r == null) r = AddDecalsMeshRendererComponentToGameObject(gameObject);
			// Only records the projector count here; the real method builds the renderer's mesh
			// from the decals mesh.
			r.projectorCount = decalsMesh.projectors.Count;
		}

		protected virtual DecalsMeshRenderer AddDecalsMeshRendererComponentToGameObject(GameObject go) => go.AddComponent<DecalsMeshRenderer>();
	}

	public class SkinnedDecals : MonoBehaviour
	{
		public void UpdateDecalsMeshes(DecalsMesh decalsMesh)
		{
			SkinnedDecalsMeshRenderer r = GetComponent<SkinnedDecalsMeshRenderer>();
			if (r == null) r = AddSkinnedDecalsMeshRendererComponentToGameObject(gameObject);
			r.projectorCount = decalsMesh.projectors.Count;
		}

		protected virtual SkinnedDecalsMeshRenderer AddSkinnedDecalsMeshRendererComponentToGameObject(GameObject go) => go.AddComponent<SkinnedDecalsMeshRenderer>();
	}

	public class DecalsMeshRenderer : MonoBehaviour { public int projectorCount; }
	public class SkinnedDecalsMeshRenderer : MonoBehaviour { public int projectorCount; }

	public class DecalProjectorComponent : MonoBehaviour
	{
		public bool affectMeshes;
		public int uv1RectangleIndex;
		public float meshOffset;
	}

	public class SkinnedDecalProjectorComponent : MonoBehaviour { }
	public class DecalProjectorGroup : MonoBehaviour { }
	public class SkinnedDecalProjectorGroup : MonoBehaviour { }

	public class WrappedDecalProjector
	{
		public DecalProjectorComponent projector;
		public WrappedDecalProjector(DecalProjectorComponent p) { projector = p; }
	}

	public class DecalsMesh
	{
		public List<WrappedDecalProjector> projectors = new List<WrappedDecalProjector>();
		public DecalsMesh(Decals decals) { }
		public void AddProjector(WrappedDecalProjector projector) => projectors.Add(projector);
		public void RemoveProjector(WrappedDecalProjector projector) => projectors.Remove(projector);
		/// <summary>
		/// Ignores its arguments here; the real method adds the mesh's triangles that the active
		/// projector covers.
		/// </summary>
		public void Add(Mesh mesh, Matrix4x4 worldToMesh, Matrix4x4 meshToWorld) { }
		public void OffsetActiveProjectorVertices() { }
	}

	public class DecalsMeshCutter
	{
		public void CutDecalsPlanes(DecalsMesh mesh) { }
	}
}

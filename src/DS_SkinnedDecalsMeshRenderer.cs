/*
 * Concrete skinned decals mesh renderer type that DS_SkinnedDecals adds to game objects.
 */
using Edelweiss.DecalSystem;
using UnityEngine;


public class DS_SkinnedDecalsMeshRenderer : SkinnedDecalsMeshRenderer
{
} // class DS_SkinnedDecalsMeshRenderer

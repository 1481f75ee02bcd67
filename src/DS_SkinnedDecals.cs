/*
 * Skinned decal container that attaches a DS_SkinnedDecalsMeshRenderer to the given game object
 * and returns it to the base.
 */
using Edelweiss.DecalSystem;
using UnityEngine;


public class DS_SkinnedDecals : SkinnedDecals 
{
    protected override SkinnedDecalsMeshRenderer AddSkinnedDecalsMeshRendererComponentToGameObject(GameObject a_GameObject)
    {
        SkinnedDecalsMeshRenderer result = a_GameObject.AddComponent<DS_SkinnedDecalsMeshRenderer>();
        return result;
    }
} // class DS_SkinnedDecals

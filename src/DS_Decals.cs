/*
 * Decal container that attaches a DS_DecalsMeshRenderer whenever its base class requests a
 * renderer component.
 */
using Edelweiss.DecalSystem;
using UnityEngine;


public class DS_Decals : Decals 
{
    protected override DecalsMeshRenderer AddDecalsMeshRendererComponentToGameObject(GameObject a_GameObject)
    {
        DecalsMeshRenderer result = a_GameObject.AddComponent<DS_DecalsMeshRenderer>();
        return result;
    }
} // class DS_Decals

/*
 * Concrete decals mesh renderer type, added by DS_Decals, with no members of its own.
 */
using Edelweiss.DecalSystem;
using UnityEngine;


public class DS_DecalsMeshRenderer : DecalsMeshRenderer
{
} // class DS_DecalsMeshRenderer

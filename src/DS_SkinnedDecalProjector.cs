/*
 * Concrete skinned projector component type that adds nothing to its decal-system base.
 */
using Edelweiss.DecalSystem;
using UnityEngine;


public class DS_SkinnedDecalProjector : SkinnedDecalProjectorComponent
{
} // class DS_SkinnedDecalProjector

/*
 * Concrete skinned projector group type with no members beyond its base class.
 */
using Edelweiss.DecalSystem;
using UnityEngine;

public class DS_SkinnedDecalProjectorGroup : SkinnedDecalProjectorGroup
{
} // class DS_SkinnedDecalProjectorGroup

/*
 * Concrete projector group type that adds nothing to its decal-system base class.
 */
using Edelweiss.DecalSystem;
using UnityEngine;

public class DS_DecalProjectorGroup : DecalProjectorGroup
{
} // class DS_DecalProjectorGroup

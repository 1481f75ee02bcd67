/*
 * Concrete projector component type with no members beyond its decal-system base class.
 */
using Edelweiss.DecalSystem;
using UnityEngine;


public class DS_DecalProjector : DecalProjectorComponent
{
} // class DS_DecalProjector

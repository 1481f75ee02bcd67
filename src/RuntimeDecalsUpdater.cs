/*
 * Rebuilds runtime decal meshes for the projectors under this object, projecting them onto the
 * listed mesh filters. Initialisation is lazy: Awake or the first public call gets the DS_Decals
 * component, creates the mesh and cutter, and projects every child projector. Two parallel lists
 * pair each projector with its wrapper at the same index, so removal and replacement stay aligned.
 * UpdateProjector always removes an existing entry first, so calling it twice does not duplicate a
 * projector.
 */
using System;
using Edelweiss.DecalSystem;
using UnityEngine;
using System.Collections.Generic;

public class RuntimeDecalsUpdater : MonoBehaviour 
{
    [SerializeField]
    private List<MeshFilter> m_AffectedMeshFilters = new List<MeshFilter>();
    public List<MeshFilter> AffectedMeshFilters
    {
        get 
        { 
            return m_AffectedMeshFilters; 
        }
    }

    /// <summary>
    /// Guards setup so it runs once, whichever of Awake or a public method comes first.
    /// </summary>
    private bool m_IsInitialized;

    private DS_Decals m_Decals;
    private DecalsMesh m_DecalsMesh;
    private DecalsMeshCutter m_DecalsMeshCutter;

    private List<DS_DecalProjector> m_UsedDecalProjectors = new List<DS_DecalProjector>();
    private List<WrappedDecalProjector> m_UsedWrappedDecalProjectors = new List<WrappedDecalProjector>();

    private void InitializeIfNeeded()
    {
        if (!m_IsInitialized)
        {
            // Set before UpdateAllProjectors runs, because that calls UpdateProjector, which
            // re-enters this method.
            m_IsInitialized = true;

            m_Decals = GetComponent<DS_Decals>();
            m_DecalsMesh = new DecalsMesh(m_Decals);
            m_DecalsMeshCutter = new DecalsMeshCutter();

            UpdateAllProjectors();
        }
    }

    private void Awake()
    {
        InitializeIfNeeded();
    }

    public void RemoveProjector(DS_DecalProjector a_Projector)
    {
        InitializeIfNeeded();

        RemoveProjectorInternal(a_Projector);
        m_Decals.UpdateDecalsMeshes(m_DecalsMesh);
    }

    private void RemoveProjectorInternal(DS_DecalProjector a_Projector)
    {
        if (m_UsedDecalProjectors.Contains(a_Projector))
        {
            // The wrapper sits at the same index, since both lists are always added to and removed
            // from together.
            int index = m_UsedDecalProjectors.IndexOf(a_Projector);
            WrappedDecalProjector wrappedDecalProjector = m_UsedWrappedDecalProjectors[index];
            
            m_DecalsMesh.RemoveProjector(wrappedDecalProjector);
            m_UsedDecalProjectors.RemoveAt(index);
            m_UsedWrappedDecalProjectors.RemoveAt(index);
        }
    }

    public void UpdateProjector(DS_DecalProjector a_Projector)
    {
        InitializeIfNeeded();

        RemoveProjectorInternal(a_Projector);

        WrappedDecalProjector wrappedDecalProjector = new WrappedDecalProjector(a_Projector);
        m_UsedDecalProjectors.Add(a_Projector);
        m_UsedWrappedDecalProjectors.Add(wrappedDecalProjector);

        m_DecalsMesh.AddProjector(wrappedDecalProjector);

        // Passes every affected mesh with its matrices to the decals mesh, then cuts and offsets
        // it before pushing the result to the renderer.
        foreach (var affectedMeshFilter in m_AffectedMeshFilters)
        {
            Mesh mesh = affectedMeshFilter.sharedMesh;
            Transform transform = affectedMeshFilter.transform;
            Matrix4x4 worldToLocalMatrix = transform.worldToLocalMatrix;
            Matrix4x4 localToWorldMatrix = transform.localToWorldMatrix;

            m_DecalsMesh.Add(mesh, worldToLocalMatrix, localToWorldMatrix);
        }

        m_DecalsMeshCutter.CutDecalsPlanes(m_DecalsMesh);
        m_DecalsMesh.OffsetActiveProjectorVertices();

        m_Decals.UpdateDecalsMeshes(m_DecalsMesh);
    }

    public void UpdateAllProjectors()
    {
        DS_DecalProjector[] projectors = GetComponentsInChildren<DS_DecalProjector>();
        foreach (var projector in projectors)
        {
            UpdateProjector(projector);
        }
    }

} // class RuntimeDecalsUpdater

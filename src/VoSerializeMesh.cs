using UnityEngine;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// Serializes a mesh onto its current values so it can be edited in the editor
/// </summary>
/// Use this to create models from scratch in the editor, or conversely to store
/// a "program"/initial state in the editor to be loaded and used later.
/// 
/// WARNING: For some reason, Unity can only serialize so much data at once without
/// turning off the mesh and corrupting the shapes, so be careful when debugging to
/// keep this in check.
[ExecuteAlways]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class VoSerializeMesh : VoMesh
{
    [Header("Serializer")]
    public bool savedMesh = false;

    [HideInInspector] public Vector3[] vertices;
    [HideInInspector] public int[] triangles;
    [HideInInspector] public Vector3[] normals;
    [HideInInspector] public Color[] colors;
    [HideInInspector] public Vector2[] uv;

    // Called by OnEnable in base class.
    protected override void RebuildMesh()
    {
        // Nothing is rebuilt, not even the base mesh, until SaveMesh has run or savedMesh is
        // ticked.
        if (!savedMesh) return;
        base.RebuildMesh();

        mesh.MarkDynamic();
        mesh.vertices = vertices;
        mesh.uv = uv;
        // Assigned after vertices because Unity checks triangle indices against the current vertex
        // count.
        mesh.triangles = triangles;
        mesh.normals = normals;
        mesh.colors = colors;

        // Re-use on every run to get accurate bounds.
        mesh.RecalculateBounds();

        UseMesh(mesh);
        RebuildColors();
    }

    [ContextMenu("Save Mesh")]
    public void SaveMesh()
    {
        // Needs a mesh on the MeshFilter. Mesh array getters return copies, so later edits to that
        // mesh don't reach the saved arrays.
        var original = GetComponent<MeshFilter>().sharedMesh;
        vertices = original.vertices;
        triangles = original.triangles;
        uv = original.uv;
        normals = original.normals;
        colors = original.colors;
        savedMesh = true;
    }

    [ContextMenu("Clear Mesh")]
    public void ClearMesh()
    {
        // Empty arrays rather than null. With savedMesh false, RebuildMesh no longer reads them.
        savedMesh = false;
        vertices = new Vector3[0];
        triangles = new int[0];
        normals = new Vector3[0];
        colors = new Color[0];
        uv = new Vector2[0];
    }
}

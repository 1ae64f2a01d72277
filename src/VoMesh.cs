using UnityEngine;

/// <summary>
/// Base for a component that builds its own mesh and shows it through the MeshFilter.
/// </summary>
[ExecuteAlways]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class VoMesh : MonoBehaviour
{
    public Mesh mesh { get; private set; }

    protected virtual void OnEnable ()
    {
        RebuildMesh();
    }

    /// <summary>
    /// Makes the mesh when there is none and clears it otherwise.
    /// </summary>
    protected virtual void RebuildMesh ()
    {
        if (mesh == null) mesh = new Mesh();
        else mesh.Clear();
    }

    protected void UseMesh (Mesh mesh)
    {
        GetComponent<MeshFilter>().sharedMesh = mesh;
    }

    /// <summary>
    /// A mesh without colours gets white on every vertex; saved colours stay.
    /// </summary>
    protected void RebuildColors ()
    {
        if (mesh.colors.Length > 0) return;
        var colors = new Color[mesh.vertices.Length];
        for (int i = 0; i < colors.Length; i++) colors[i] = Color.white;
        mesh.colors = colors;
    }
}

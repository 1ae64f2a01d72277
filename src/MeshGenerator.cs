/*
 * Turns a closed 2D outline into a triangle mesh and assigns it, with a material, to the object's
 * MeshFilter and MeshRenderer. Awake caches both components and builds once if generateOnAwake is
 * set and the outline is valid. Generate can also run from the context menu or through
 * CreateGenerator, which attaches the component first. Triangulation is handed to
 * Velsazo.VoHelp2D.ShapeToMesh.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Converts an enclosed outline into a mesh with triangles.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[DisallowMultipleComponent]
[ExecuteInEditMode]
public class MeshGenerator : MonoBehaviour
{
    /// <summary>
    /// Outline to mesh drawn form
    /// </summary>
    /// This is stored as a reference! If you wish to reuse the outline, save it as a member variable.
    public List<Vector2> outline;
    public Material material;
    public bool generateOnAwake = true;
    public bool colorVertexes = false;
    [ColorUsage(true, true)]
    [ShowIfBool(nameof(colorVertexes))]
    public Color color;

    public MeshFilter meshFilter {get; private set;}
    public MeshRenderer meshRenderer {get; private set;}

    /// <summary>
    /// A null outline, or one with fewer than three points, encloses no area, so Generate refuses
    /// it.
    /// </summary>
    public bool isOutlineValid => outline != null && outline.Count >= 3;

    private RenderOrder _renderOrder;
    public RenderOrder renderOrder
    {
        get
        {
            // Gets an existing RenderOrder or adds one on first access, so reading this property
            // can change the object.
            if (_renderOrder == null)
            {
                _renderOrder = GetComponent<RenderOrder>();
                if (_renderOrder == null) _renderOrder = gameObject.AddComponent<RenderOrder>();
            }
            return _renderOrder;
        }
    }

    void Awake ()
    {
        meshFilter = GetComponent<MeshFilter>();
        meshRenderer = GetComponent<MeshRenderer>();
        if (generateOnAwake && isOutlineValid) Generate();
    }

    [ContextMenu("Force Regenerate")]
    public bool Generate ()
    {
        // Awake has not run on an inactive object, so the components may not be fetched yet.
        if (meshFilter == null) meshFilter = GetComponent<MeshFilter>();
        if (meshRenderer == null) meshRenderer = GetComponent<MeshRenderer>();
        if (!isOutlineValid)
        {
            Debug.LogWarning("Trying to build outline on " + name + ", but it has less than three points", this);
            // Clears the old mesh so a stale shape does not keep rendering after the outline
            // becomes invalid.
            meshFilter.sharedMesh = null;
            return false;
        }

        Vector3[] verts;
        Vector3[] normals;
        int[] tris;
        Vector2[] uvs;
        Velsazo.VoHelp2D.ShapeToMesh(outline, out verts, out normals, out tris, out uvs);
        // A new Mesh is built on every call instead of editing the current one.
        var mesh = new Mesh();
        mesh.vertices = verts;
        mesh.normals = normals;
        mesh.triangles = tris;
        mesh.uv = uvs;
        if (colorVertexes)
        {
            // One color per vertex, all the same; for example, 12 vertices get 12 copies of color.
            var colors = new Color[verts.Length];
            for (int i = 0; i < verts.Length; i++) colors[i] = color;
            mesh.colors = colors;
        }
        mesh.RecalculateBounds();
        meshFilter.sharedMesh = mesh;
        meshRenderer.sharedMaterial = material;
        return true;
    }

    public static MeshGenerator CreateGenerator (GameObject gameObject, List<Vector2> path, Material material)
    {
        var meshMaker = gameObject.GetComponent<MeshGenerator>();
        if (meshMaker == null) meshMaker = gameObject.AddComponent<MeshGenerator>();
        meshMaker.outline = path;
        meshMaker.material = material;
        // On an active object, AddComponent runs Awake while outline is still null, so the mesh is
        // only built here.
        meshMaker.Generate();
        return meshMaker;
    }
}

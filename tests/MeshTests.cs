/*
 * Builds meshes from 2D outlines with MeshGenerator. The tests check vertex, triangle, normal, UV
 * and colour data, concave outlines of either winding, and the warning for too short an outline.
 * They also check generation on Awake and how VoSerializeMesh saves a mesh and rebuilds it when
 * re-enabled. AssertCovers checks each triangle's winding and the total area.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MeshTests : SceneTest
{
    static List<Vector2> Square() => new List<Vector2> { new Vector2(0, 0), new Vector2(0, 2), new Vector2(4, 2), new Vector2(4, 0) };

    /// <summary>
    /// Twice the signed area of triangle abc in the xy plane. It is negative when a, b, c run
    /// clockwise.
    /// </summary>
    static float Cross(Vector3 a, Vector3 b, Vector3 c) => (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);

    /// <summary>
    /// Every triangle is clockwise looking along +z and together they cover the outline's area.
    /// </summary>
    static void AssertCovers(Mesh mesh, float area)
    {
        var v = mesh.vertices;
        var t = mesh.triangles;
        float sum = 0;
        for (int i = 0; i < t.Length; i += 3)
        {
            float twice = Cross(v[t[i]], v[t[i + 1]], v[t[i + 2]]);
            Assert.True(twice < 0, "triangle not clockwise");
            // Negating the negative doubled area gives each triangle's area, and these add up to
            // the outline's area.
            sum -= twice / 2;
        }
        Assert.Equal(area, sum, 3);
    }

    [Fact]
    public void CreateGeneratorTurnsAnOutlineIntoAMesh()
    {
        var go = new GameObject("Shape");
        var material = new Material();
        var generator = MeshGenerator.CreateGenerator(go, Square(), material);

        var mesh = go.GetComponent<MeshFilter>().sharedMesh;
        Assert.Equal(4, mesh.vertices.Length);
        Assert.Equal(6, mesh.triangles.Length);
        AssertCovers(mesh, 8);
        Assert.All(mesh.normals, n => Assert.Equal(Vector3.back.z, n.z));
        // UVs are the outline scaled into its 4x2 bounding box, so (4, 2) maps to (1, 1).
        Assert.Equal(new[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0) }, mesh.uv);
        Assert.Empty(mesh.colors);
        Assert.Same(material, go.GetComponent<MeshRenderer>().sharedMaterial);
        Assert.Same(generator.renderOrder, go.GetComponent<RenderOrder>());

        var inactive = new GameObject("Hidden");
        inactive.SetActive(false);
        // The mesh is still built on an inactive object with no material.
        MeshGenerator.CreateGenerator(inactive, Square(), null);
        Assert.Equal(6, inactive.GetComponent<MeshFilter>().sharedMesh.triangles.Length);
    }

    [Fact]
    public void ConcaveOutlinesOfEitherWindingAreTriangulated()
    {
        // An L of six points with area 3x1 + 1x2 = 5 becomes four triangles, 12 indices, whichever
        // way it winds.
        var outline = new List<Vector2> { new Vector2(0, 0), new Vector2(3, 0), new Vector2(3, 1), new Vector2(1, 1), new Vector2(1, 3), new Vector2(0, 3) };
        foreach (var path in new[] { outline, Enumerable.Reverse(outline).ToList() })
        {
            var go = new GameObject("L");
            MeshGenerator.CreateGenerator(go, path, null);
            var mesh = go.GetComponent<MeshFilter>().sharedMesh;
            Assert.Equal(12, mesh.triangles.Length);
            AssertCovers(mesh, 5);
        }
    }

    [Fact]
    public void ShortOutlineWarnsAndClearsTheMesh()
    {
        var generator = MeshGenerator.CreateGenerator(new GameObject("Shape"), Square(), null);
        generator.outline = new List<Vector2> { Vector2.zero, Vector2.zero };

        // Two points are too few. Generate returns false, clears the filter's mesh and logs a
        // warning.
        Assert.False(generator.Generate());
        Assert.Null(generator.meshFilter.sharedMesh);
        Assert.Contains(logs, l => l.type == LogType.Warning && l.message.Contains("less than three points"));
    }

    [Fact]
    public void AwakeGeneratesWithVertexColours()
    {
        var go = new GameObject("Shape");
        go.SetActive(false);
        var generator = go.AddComponent<MeshGenerator>();
        generator.outline = Square();
        generator.colorVertexes = true;
        generator.color = Color.red;
        // Activating the object runs Awake, which generates the mesh with every vertex in the
        // chosen colour.
        go.SetActive(true);

        Assert.Equal(Enumerable.Repeat(Color.red, 4), go.GetComponent<MeshFilter>().sharedMesh.colors);
    }

    [Fact]
    public void SerializedMeshIsRebuiltOnEnableOnlyOnceSaved()
    {
        var go = new GameObject("Saved");
        MeshGenerator.CreateGenerator(go, Square(), null);
        var original = go.GetComponent<MeshFilter>().sharedMesh;
        var saver = go.AddComponent<VoSerializeMesh>();
        Assert.Same(original, go.GetComponent<MeshFilter>().sharedMesh);

        // Adding the saver leaves the mesh alone. Only after SaveMesh does re-enabling build a new
        // mesh from the stored data.
        saver.SaveMesh();
        saver.enabled = false;
        saver.enabled = true;

        var rebuilt = go.GetComponent<MeshFilter>().sharedMesh;
        Assert.NotSame(original, rebuilt);
        Assert.Same(saver.mesh, rebuilt);
        Assert.Equal(original.vertices, rebuilt.vertices);
        Assert.Equal(original.triangles, rebuilt.triangles);
        Assert.Equal(original.uv, rebuilt.uv);
        // The original mesh had no colours, and the rebuild fills in white.
        Assert.Equal(Enumerable.Repeat(Color.white, 4), rebuilt.colors);

        saver.ClearMesh();
        go.GetComponent<MeshFilter>().sharedMesh = null;
        saver.enabled = false;
        saver.enabled = true;
        Assert.Null(go.GetComponent<MeshFilter>().sharedMesh);
        // With the data cleared, re-enabling rebuilds nothing and leaves the filter empty.
        Assert.Empty(saver.vertices);
    }
}

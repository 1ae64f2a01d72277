// Stand-in for the Unity engine (no Unity on this machine): cameras, meshes and renderers as data.
// Nothing is drawn; cameras are orthographic and look along +z.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float depth;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor;
        public int cullingMask = -1;
        public float orthographicSize = 5;

        /// <summary>
        /// The first enabled camera of an active object tagged "MainCamera".
        /// </summary>
        public static Camera main => Host.objects.Where(go => go.tag == "MainCamera" && go.activeInHierarchy)
            .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
        float halfWidth => orthographicSize * pixelRect.width / pixelRect.height;

        /// <summary>
        /// Screen pixels from the bottom left; z is the depth in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var d = position - transform.position;
            var p = pixelRect;
            return new Vector3(p.x + (d.x / halfWidth * 0.5f + 0.5f) * p.width, p.y + (d.y / orthographicSize * 0.5f + 0.5f) * p.height, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var p = pixelRect;
            return transform.position + new Vector3(((position.x - p.x) / p.width - 0.5f) * 2 * halfWidth,
                ((position.y - p.y) / p.height - 0.5f) * 2 * orthographicSize, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position) => new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward);
    }

    public class Material : Object { }

    /// <summary>
    /// Array getters return copies, as the engine's do.
    /// </summary>
    public class Mesh : Object
    {
        Vector3[] _vertices = new Vector3[0], _normals = new Vector3[0];
        Vector2[] _uv = new Vector2[0];
        Color[] _colors = new Color[0];
        int[] _triangles = new int[0];

        public Vector3[] vertices { get => (Vector3[])_vertices.Clone(); set => _vertices = (Vector3[])value.Clone(); }
        public Vector3[] normals { get => (Vector3[])_normals.Clone(); set => _normals = (Vector3[])value.Clone(); }
        public Vector2[] uv { get => (Vector2[])_uv.Clone(); set => _uv = (Vector2[])value.Clone(); }
        public Color[] colors { get => (Color[])_colors.Clone(); set => _colors = (Color[])value.Clone(); }
        public int[] triangles { get => (int[])_triangles.Clone(); set => _triangles = (int[])value.Clone(); }

        public void Clear()
        {
            _vertices = _normals = new Vector3[0];
            _uv = new Vector2[0];
            _colors = new Color[0];
            _triangles = new int[0];
        }

        /// <summary>
        /// Bounds and upload hints only matter to a renderer, which the stand-in has not.
        /// </summary>
        public void RecalculateBounds() { }
        public void MarkDynamic() { }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public Material sharedMaterial;
    }

    public class MeshRenderer : Renderer { }

    public struct SortingLayer
    {
        /// <summary>
        /// The project's sorting layer names, in order; the host may change them.
        /// </summary>
        public static List<string> names = new List<string> { "Default" };

        public string name;
        public int id;
        public static SortingLayer[] layers => names.Select((name, id) => new SortingLayer { name = name, id = id }).ToArray();
        public static int NameToID(string name) => names.IndexOf(name) is int i && i >= 0 ? i : 0;
    }

    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}

using System.Collections.Generic;
using UnityEngine;

namespace Velsazo {
  public static class VoHelp2D {
    /// <summary>
    /// Triangulates a simple outline of either winding, concave too, by clipping ears. One vertex
    /// per point at z 0; every triangle is wound clockwise as seen looking along +z, the front
    /// face. uvs place each point in the outline's bounding box.
    /// </summary>
    public static void ShapeToMesh(List<Vector2> outline, out Vector3[] verts, out Vector3[] normals, out int[] tris, out Vector2[] uvs) {
      int n = outline.Count;
      verts = new Vector3[n];
      normals = new Vector3[n];
      uvs = new Vector2[n];
      Vector2 min = outline[0], max = outline[0];
      float area = 0f;
      for (int i = 0; i < n; i++) {
        var p = outline[i];
        min = new Vector2(System.Math.Min(min.x, p.x), System.Math.Min(min.y, p.y));
        max = new Vector2(System.Math.Max(max.x, p.x), System.Math.Max(max.y, p.y));
        area += Cross(p, outline[(i + 1) % n]);
      }
      var size = max - min;
      for (int i = 0; i < n; i++) {
        var p = outline[i];
        verts[i] = p;
        normals[i] = Vector3.back;
        uvs[i] = new Vector2(size.x > 0f ? (p.x - min.x) / size.x : 0f, size.y > 0f ? (p.y - min.y) / size.y : 0f);
      }

      // A positive area is a counter-clockwise outline, whose ears are flipped to clockwise.
      float winding = area >= 0f ? 1f : -1f;
      var left = new List<int>();
      for (int i = 0; i < n; i++) left.Add(i);
      var result = new List<int>();
      while (left.Count > 2) {
        // Falls back to the first corner when no ear is found, as with a degenerate outline.
        int ear = 0;
        for (int i = 0; i < left.Count; i++) {
          if (IsEar(outline, left, i, winding)) {
            ear = i;
            break;
          }
        }
        int a = left[(ear + left.Count - 1) % left.Count], b = left[ear], c = left[(ear + 1) % left.Count];
        if (winding > 0f) result.AddRange(new[] { a, c, b });
        else result.AddRange(new[] { a, b, c });
        left.RemoveAt(ear);
      }
      tris = result.ToArray();
    }

    static float Cross(Vector2 a, Vector2 b) {
      return a.x * b.y - a.y * b.x;
    }

    static bool IsEar(List<Vector2> outline, List<int> left, int i, float winding) {
      var a = outline[left[(i + left.Count - 1) % left.Count]];
      var b = outline[left[i]];
      var c = outline[left[(i + 1) % left.Count]];
      // A reflex or flat corner is no ear.
      if (Cross(b - a, c - b) * winding <= 0f) return false;
      for (int j = 0; j < left.Count; j++) {
        var p = outline[left[j]];
        if (p == a || p == b || p == c) continue;
        if (Cross(b - a, p - a) * winding >= 0f && Cross(c - b, p - b) * winding >= 0f && Cross(a - c, p - c) * winding >= 0f)
          return false;
      }
      return true;
    }
  }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helper class to draw debug text in the editor.
/// </summary>
/// Be sure to add [ExecuteInEditMode] to your class.
/// To turn it on and off, just change TextGizmo.data
public class TextGizmo
{
    public class TextData
    {
        public string text;
        public int size;
        public Vector3 position;
        public Color color;
    }

    public static List<TextData> data = null;
    public static void DrawText(string text, Vector3 position, int size = 16)
    {
#if UNITY_EDITOR
        if (data == null) return;
        if (string.IsNullOrEmpty(text)) return;
        if (data.Count > 500) return;

        var textData = new TextData
        {
            text = text,
            position = position,
            size = size,
            color = Gizmos.color
        };
        data.Add(textData);
#endif
    }
}

using UnityEditor;
using UnityEngine;

/// <summary>
/// Draws the text collected by TextGizmo.DrawText as labels on each scene-view repaint, then empties
/// the list.
/// </summary>
[InitializeOnLoad]
public static class TextGizmoDrawer
{
    static TextGizmoDrawer()
    {
        SceneView.duringSceneGui += OnSceneGUI;
    }

    static void OnSceneGUI(SceneView sceneView)
    {
        if (TextGizmo.data == null || Event.current.type != EventType.Repaint) return;
        foreach (var entry in TextGizmo.data)
        {
            var style = new GUIStyle { fontSize = entry.size };
            style.normal.textColor = entry.color;
            Handles.Label(entry.position, entry.text, style);
        }
        TextGizmo.data.Clear();
    }
}

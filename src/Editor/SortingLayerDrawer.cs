using System;
using System.Linq;
using UnityEditor;
using UnityEngine;

/// <summary>
/// A popup of the project's sorting layer names that writes the chosen name into the string field.
/// </summary>
[CustomPropertyDrawer(typeof(SortingLayerAttribute))]
public class SortingLayerDrawer : PropertyDrawer
{
    public override void OnGUI(Rect position, SerializedProperty property, GUIContent label)
    {
        var names = SortingLayer.layers.Select(layer => layer.name).ToArray();
        int index = Array.IndexOf(names, property.stringValue);
        int chosen = EditorGUI.Popup(position, label.text, index, names);
        if (chosen >= 0 && chosen != index) property.stringValue = names[chosen];
    }
}

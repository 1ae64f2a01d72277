/*
 * Reads the bool named by ShowIfBoolAttribute on every draw and size request, so the field gets
 * one line while the bool is true and no height at all while it is false.
 */
using UnityEditor;
using UnityEngine;

/// <summary>
/// Draws the field only while the named bool is true.
/// </summary>
[CustomPropertyDrawer(typeof(ShowIfBoolAttribute))]
public class ShowIfBoolDrawer : PropertyDrawer
{
    bool IsShown(SerializedProperty property)
    {
        // The name is looked up on the same serialized object that holds the field being drawn.
        return property.serializedObject.FindProperty(((ShowIfBoolAttribute)attribute).ConditionalSourceField).boolValue;
    }

    public override void OnGUI(Rect position, SerializedProperty property, GUIContent label)
    {
        if (IsShown(property)) EditorGUI.PropertyField(position, property, label, true);
    }

    public override float GetPropertyHeight(SerializedProperty property, GUIContent label)
    {
        return IsShown(property) ? EditorGUIUtility.singleLineHeight : 0f;
    }
}

/*
 * Draws the field on one line, with a warning line above it while the reference is null.
 * GetPropertyHeight checks the same null, so the space matches.
 */
using UnityEditor;
using UnityEngine;

/// <summary>
/// Puts a warning box above the field while its object reference is unassigned.
/// </summary>
[CustomPropertyDrawer(typeof(RequireReferenceAttribute))]
public class RequireReferenceDrawer : PropertyDrawer
{
    public override void OnGUI(Rect position, SerializedProperty property, GUIContent label)
    {
        float line = EditorGUIUtility.singleLineHeight;
        if (property.objectReferenceValue == null)
        {
            EditorGUI.HelpBox(new Rect(position.x, position.y, position.width, line), label.text + " is required", MessageType.Warning);
            // Moving down one line (18 here) puts the field under the warning box.
            position.y += line;
        }
        EditorGUI.PropertyField(new Rect(position.x, position.y, position.width, line), property, label);
    }

    public override float GetPropertyHeight(SerializedProperty property, GUIContent label)
    {
        // Two lines (36) while unassigned and one (18) once set, matching the rows OnGUI draws.
        return EditorGUIUtility.singleLineHeight * (property.objectReferenceValue == null ? 2 : 1);
    }
}

/*
 * Compares the name of the enum member held by the named source field with targetValue. OnGUI and
 * GetPropertyHeight both ask IsHidden, so a hidden field draws nothing and takes zero height.
 */
using UnityEditor;
using UnityEngine;

/// <summary>
/// Hides the field while the named enum field holds the member named targetValue.
/// </summary>
[CustomPropertyDrawer(typeof(HideIfEnumAttribute))]
public class HideIfEnumDrawer : PropertyDrawer
{
    bool IsHidden(SerializedProperty property)
    {
        var hideIf = (HideIfEnumAttribute)attribute;
        var source = property.serializedObject.FindProperty(hideIf.ConditionalSourceField);
        // enumValueIndex indexes enumNames, so a field holding the third member is compared by the
        // name at index 2.
        return source.enumNames[source.enumValueIndex] == hideIf.targetValue;
    }

    public override void OnGUI(Rect position, SerializedProperty property, GUIContent label)
    {
        if (!IsHidden(property)) EditorGUI.PropertyField(position, property, label, true);
    }

    public override float GetPropertyHeight(SerializedProperty property, GUIContent label)
    {
        return IsHidden(property) ? 0f : EditorGUIUtility.singleLineHeight;
    }
}

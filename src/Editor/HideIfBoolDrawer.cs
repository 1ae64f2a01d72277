/*
 * Uses the bool field named by HideIfBoolAttribute to either drop this field or draw it disabled.
 * OnGUI and GetPropertyHeight both ask IsHidden, so the reserved height always matches what is
 * drawn.
 */
using UnityEditor;
using UnityEngine;

/// <summary>
/// Hides the field while the named bool is true, or greys it out when HideInInspector is false.
/// </summary>
[CustomPropertyDrawer(typeof(HideIfBoolAttribute))]
public class HideIfBoolDrawer : PropertyDrawer
{
    bool IsHidden(SerializedProperty property, out bool greyOut)
    {
        var hideIf = (HideIfBoolAttribute)attribute;
        bool condition = property.serializedObject.FindProperty(hideIf.ConditionalSourceField).boolValue;
        // A false condition neither hides nor greys the field; a true one does exactly one of the
        // two, chosen by HideInInspector.
        greyOut = condition && !hideIf.HideInInspector;
        return condition && hideIf.HideInInspector;
    }

    public override void OnGUI(Rect position, SerializedProperty property, GUIContent label)
    {
        if (IsHidden(property, out bool greyOut)) return;
        bool wasEnabled = GUI.enabled;
        GUI.enabled = wasEnabled && !greyOut;
        EditorGUI.PropertyField(position, property, label, true);
        // Restoring the earlier GUI.enabled keeps the fields drawn after this one from inheriting
        // the grey-out.
        GUI.enabled = wasEnabled;
    }

    public override float GetPropertyHeight(SerializedProperty property, GUIContent label)
    {
        return IsHidden(property, out _) ? 0f : EditorGUIUtility.singleLineHeight;
    }
}

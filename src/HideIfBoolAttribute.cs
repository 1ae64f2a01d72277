using System;
using UnityEngine;

/// <summary>
/// Hides a field in the inspector depending on the value of a bool field.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class | AttributeTargets.Struct, Inherited = true)]
public class HideIfBoolAttribute : PropertyAttribute
{
    public bool HideInInspector;
    /// <summary>
    /// Name of the controlling bool field. Passing it with nameof keeps it in step with renames.
    /// </summary>
    public string ConditionalSourceField = "";

    public HideIfBoolAttribute(string conditionalSourceField)
    {
        ConditionalSourceField = conditionalSourceField;
        // The one-argument form always hides, the same as passing true.
        HideInInspector = true;
    }

    public HideIfBoolAttribute(string conditionalSourceField, bool hideInInspector)
    {
        ConditionalSourceField = conditionalSourceField;
        HideInInspector = hideInInspector;
    }
}

using System;
using UnityEngine;

/// <summary>
/// Hides a field in the inspector depending on the value of an enum field.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class | AttributeTargets.Struct, Inherited = true)]
public class HideIfEnumAttribute : PropertyAttribute
{
    /// <summary>
    /// Held as text, so the caller passes the enum member's name rather than the enum value.
    /// </summary>
    public string targetValue;
    public string ConditionalSourceField = "";

    public HideIfEnumAttribute(string conditionalSourceField, string targetValue)
    {
        ConditionalSourceField = conditionalSourceField;
        this.targetValue = targetValue;
    }
}

using System;
using UnityEngine;

/// <summary>
/// Shows a field in the inspector only while a bool field is true.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class | AttributeTargets.Struct, Inherited = true)]
public class ShowIfBoolAttribute : PropertyAttribute
{
    /// <summary>
    /// Name of the controlling bool field. Passing it with nameof keeps it in step with renames.
    /// </summary>
    public string ConditionalSourceField = "";

    public ShowIfBoolAttribute(string conditionalSourceField)
    {
        ConditionalSourceField = conditionalSourceField;
    }
}

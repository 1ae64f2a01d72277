using UnityEngine;

/// <summary>
/// Draws a string field in the inspector as a popup of the project's sorting layer names.
/// </summary>
public class SortingLayerAttribute : PropertyAttribute
{
}

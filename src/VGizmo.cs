using UnityEngine;

/// <summary>
/// Gizmo drawing state shared by the debug helpers.
/// </summary>
public static class VGizmo
{
    /// <summary>
    /// The colour gizmos draw with now.
    /// </summary>
    public static Color thisColor => Gizmos.color;
}

using UnityEngine;

/// <summary>
/// Creates a warning in the inspector if the required object is not assigned.
/// Useful for enforcing RQ.
/// </summary>
public class RequireReferenceAttribute : PropertyAttribute
{
	/// <summary>
	/// A marker with no settings. Its presence on a field is all it carries.
	/// </summary>
	public RequireReferenceAttribute() { }
}

using UnityEngine;

/// <summary>
/// Base for a manager that the scene holds once. I points at it from Awake until it is destroyed.
/// </summary>
public class SingletonManager<T> : MonoBehaviour where T : SingletonManager<T>
{
    public static T I { get; private set; }

    protected virtual void Awake ()
    {
        I = (T)this;
    }

    public virtual void OnDestroy ()
    {
        if (I == this) I = null;
    }
}

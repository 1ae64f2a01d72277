// Stand-in for the Unity engine (no Unity on this machine): objects, components and the messages
// the engine sends them. Only what the library calls, plus what the host (Host.cs) needs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name;
        public virtual string name { get => _name; set => _name = value; }

        static bool Alive(Object o) => !(o is null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destroys at once: OnDisable and OnDestroy run, then the object compares equal to null.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Unity instead destroys the object only after the current Update loop, so code after
            // a Destroy call there still sees it alive, while here it compares equal to null at
            // once.
            if (!Alive(obj)) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) Destroy(child.gameObject);
                foreach (var c in go.components.ToArray()) Destroy(c);
                go.destroyed = true;
                Host.objects.Remove(go);
                go.transform.SetParent(null);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) b.Send("OnDisable");
                if (c is MonoBehaviour m) { m.coroutines.Clear(); if (m.awoken) m.Send("OnDestroy"); }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        /// <summary>
        /// The stand-in never loads another scene, so every object already outlives scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        /// <summary>
        /// Any string is accepted; Unity throws when the tag is not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            this.components.Add(transform);
            Host.objects.Add(this);
            foreach (var t in components) AddComponent(t);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Adds the [RequireComponent] types first; a behaviour of an active object then gets Awake
        /// and OnEnable.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var needed in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (needed != null && GetComponent(needed) == null) AddComponent(needed);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy && c is Behaviour b) b.Activate();
            if (!Application.isPlaying && c is Behaviour added) added.Send("Reset");
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) ActiveChanged(value);
        }

        void ActiveChanged(bool active)
        {
            foreach (var b in components.OfType<Behaviour>().ToArray())
            {
                if (active) b.Activate();
                else
                {
                    if (b.enabled) b.Send("OnDisable");
                    if (b is MonoBehaviour m) m.coroutines.Clear();
                }
            }
            foreach (var child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.ActiveChanged(active);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        /// <summary>
        /// A plain field: moving a parent leaves its children where they are, unlike Unity, where a
        /// child's position follows its parent.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = Vector3.one;

        public void SetParent(Transform parent)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (gameObject.activeInHierarchy) Send(value ? "OnEnable" : "OnDisable");
            }
        }

        internal void Activate()
        {
            if (!awoken) { awoken = true; Send("Awake"); }
            if (enabled && !destroyed) Send("OnEnable");
        }

        /// <summary>
        /// Calls the named message, private too, on the class or its nearest base that declares
        /// it. An exception it throws is logged, as the engine does.
        /// </summary>
        internal void Send(string message)
        {
            for (var t = GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { m.Invoke(this, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                return;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        /// <summary>
        /// Runs to the first yield now; each frame after Update resumes it. Only
        /// `yield return null` is understood.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Unity refuses to start a coroutine on an inactive object and waits on values such as
            // WaitForSeconds; here it starts anyway, and any yielded value resumes after one
            // frame.
            if (routine.MoveNext()) coroutines.Add(routine);
        }

        internal void ResumeCoroutines()
        {
            foreach (var routine in coroutines.ToArray())
            {
                if (!coroutines.Contains(routine)) continue;
                bool more;
                try { more = routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; }
                if (!more) coroutines.Remove(routine);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent, Type requiredComponent2 = null, Type requiredComponent3 = null)
        {
            m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3;
        }
    }

    public abstract class PropertyAttribute : Attribute { }
    public sealed class DisallowMultipleComponent : Attribute { }
    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class ExecuteAlways : Attribute { }
    public sealed class HideInInspector : Attribute { }
    public sealed class SerializeField : Attribute { }
    public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public sealed class ColorUsageAttribute : PropertyAttribute { public ColorUsageAttribute(bool showAlpha, bool hdr) { } }
}

// Stand-in for the Unity editor (no Unity on this machine): serialized fields, property drawers,
// an inspector that lays out a component's fields and a scene view. What they draw is recorded
// (EditorGUI.drawn, Handles.drawn) for the host to read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEngine
{
    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }
}

namespace UnityEditor
{
    public enum MessageType { None, Warning }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CustomPropertyDrawer : Attribute
    {
        public readonly Type type;
        public CustomPropertyDrawer(Type type) { this.type = type; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class InitializeOnLoad : Attribute { }

    public abstract class PropertyDrawer
    {
        static readonly Type[] drawers = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
            .Where(t => typeof(PropertyDrawer).IsAssignableFrom(t) && t.IsDefined(typeof(CustomPropertyDrawer))).ToArray();

        public PropertyAttribute attribute { get; internal set; }
        public FieldInfo fieldInfo { get; internal set; }
        public virtual void OnGUI(Rect position, SerializedProperty property, GUIContent label) => EditorGUI.PropertyField(position, property, label);
        public virtual float GetPropertyHeight(SerializedProperty property, GUIContent label) => EditorGUIUtility.singleLineHeight;

        /// <summary>
        /// The drawer of the field's first attribute that has one.
        /// </summary>
        internal static PropertyDrawer For(FieldInfo field)
        {
            foreach (PropertyAttribute a in field.GetCustomAttributes(typeof(PropertyAttribute), true))
            {
                var type = drawers.FirstOrDefault(d => d.GetCustomAttribute<CustomPropertyDrawer>()?.type == a.GetType());
                if (type == null) continue;
                var drawer = (PropertyDrawer)Activator.CreateInstance(type);
                drawer.attribute = a;
                drawer.fieldInfo = field;
                return drawer;
            }
            return null;
        }
    }

    public class SerializedObject
    {
        internal bool modified;
        public Object targetObject { get; }
        public SerializedObject(Object obj) { targetObject = obj; }

        /// <summary>
        /// Public or [SerializeField] instance fields of the script's own classes, not [HideInInspector].
        /// </summary>
        internal IEnumerable<FieldInfo> Fields()
        {
            var types = new List<Type>();
            for (var t = targetObject.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType) types.Insert(0, t);
            return types.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(HideInInspector)));
        }

        public SerializedProperty FindProperty(string propertyPath)
        {
            var field = Fields().FirstOrDefault(f => f.Name == propertyPath);
            return field == null ? null : new SerializedProperty { field = field, serializedObject = this };
        }

        /// <summary>
        /// Changed values reach the object at once; applying them calls its OnValidate.
        /// </summary>
        public bool ApplyModifiedProperties()
        {
            if (!modified) return false;
            modified = false;
            (targetObject as Behaviour)?.Send("OnValidate");
            return true;
        }
    }

    public class SerializedProperty
    {
        internal FieldInfo field;
        public SerializedObject serializedObject { get; internal set; }
        public string name => field.Name;

        internal object value
        {
            get => field.GetValue(serializedObject.targetObject);
            set { field.SetValue(serializedObject.targetObject, value); serializedObject.modified = true; }
        }

        public bool boolValue { get => (bool)value; set => this.value = value; }
        public string stringValue { get => (string)value; set => this.value = value; }
        public Object objectReferenceValue => (Object)value;
        public string[] enumNames => Enum.GetNames(field.FieldType);
        public int enumValueIndex => Array.IndexOf(Enum.GetValues(field.FieldType), value);
    }

    public class Editor
    {
        public SerializedObject serializedObject { get; private set; }

        public static Editor CreateEditor(Object targetObject) => new Editor { serializedObject = new SerializedObject(targetObject) };

        /// <summary>
        /// Lays out every serialized field, one under another, through its drawer, then applies
        /// the changes.
        /// </summary>
        public virtual void OnInspectorGUI()
        {
            EditorGUI.drawn.Clear();
            float y = 0;
            foreach (var field in serializedObject.Fields())
            {
                var property = new SerializedProperty { field = field, serializedObject = serializedObject };
                var label = new GUIContent(field.Name);
                var drawer = PropertyDrawer.For(field);
                float height = drawer?.GetPropertyHeight(property, label) ?? EditorGUIUtility.singleLineHeight;
                var rect = new Rect(0, y, 300, height);
                if (drawer != null) drawer.OnGUI(rect, property, label);
                else EditorGUI.PropertyField(rect, property, label);
                y += height;
            }
            serializedObject.ApplyModifiedProperties();
        }
    }

    public static class EditorGUIUtility
    {
        public static float singleLineHeight => 18;
    }

    public static class EditorGUI
    {
        /// <summary>
        /// What the last inspector drew: a field's value, a help box's MessageType, a popup's
        /// chosen option; greyed while GUI.enabled is false.
        /// </summary>
        public static readonly List<(string label, object value, bool greyed, Rect rect)> drawn = new List<(string, object, bool, Rect)>();

        /// <summary>
        /// The option the host picks in the popup with that label, the next time it is drawn.
        /// </summary>
        public static readonly Dictionary<string, int> popupChoices = new Dictionary<string, int>();

        static void Record(string label, object value, Rect rect) => drawn.Add((label, value, !GUI.enabled, rect));

        public static bool PropertyField(Rect position, SerializedProperty property, GUIContent label, bool includeChildren = false)
        {
            Record(label.text, property.value, position);
            return false;
        }

        public static void HelpBox(Rect position, string message, MessageType type) => Record(message, type, position);

        public static int Popup(Rect position, string label, int selectedIndex, string[] displayedOptions)
        {
            if (popupChoices.Remove(label, out int choice)) selectedIndex = choice;
            Record(label, selectedIndex >= 0 ? displayedOptions[selectedIndex] : null, position);
            return selectedIndex;
        }
    }

    public class SceneView
    {
        public static event Action<SceneView> duringSceneGui;

        static SceneView()
        {
            foreach (var type in AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).Where(t => t.IsDefined(typeof(InitializeOnLoad))))
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
        }

        /// <summary>
        /// Repaints the scene view now: duringSceneGui with a Repaint event. The first call loads
        /// the [InitializeOnLoad] classes.
        /// </summary>
        public static void RepaintAll()
        {
            Handles.drawn.Clear();
            Event.current = new Event { type = EventType.Repaint };
            duringSceneGui?.Invoke(new SceneView());
            Event.current = null;
        }
    }

    public static class Handles
    {
        public static readonly List<(Vector3 position, string text, GUIStyle style)> drawn = new List<(Vector3, string, GUIStyle)>();
        public static void Label(Vector3 position, string text, GUIStyle style) => drawn.Add((position, text, style));
    }
}

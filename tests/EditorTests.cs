using System.Collections.Generic;
using System.Linq;
using UnityEditor;
using UnityEngine;
using Xunit;

public class EditorTests : SceneTest
{
    public enum Mode { Plain, Fancy }

    class Attributed : MonoBehaviour
    {
        public bool flag;
        public Mode mode;
        [HideIfBool(nameof(flag))] public int hidden;
        [HideIfBool(nameof(flag), false)] public int greyed;
        [HideIfEnum(nameof(mode), "Fancy")] public int plainOnly;
        [RequireReference] public Material needed;
    }

    /// <summary>
    /// Duplicate labels would make ToDictionary throw, so each inspected row needs a distinct
    /// label.
    /// </summary>
    static Dictionary<string, (object value, bool greyed, float height)> Inspect(Object target)
    {
        Editor.CreateEditor(target).OnInspectorGUI();
        return EditorGUI.drawn.ToDictionary(d => d.label, d => (d.value, d.greyed, d.rect.height));
    }

    [Fact]
    public void RenderOrderReachesTheRendererFromCodeAndInspector()
    {
        SortingLayer.names = new List<string> { "Default", "Front" };
        var go = new GameObject("Sprite", typeof(RenderOrder));
        var order = go.GetComponent<RenderOrder>();
        var renderer = go.GetComponent<Renderer>();
        order.orderInLayer = 7;
        Assert.Equal(7, renderer.sortingOrder);

        // Index 1 of the layer names set above picks "Front" in the popup. The inspector should
        // write it to the serialized field, the renderer and the property alike.
        EditorGUI.popupChoices["_sortingLayer"] = 1;
        var fields = Inspect(order);
        Assert.Equal((object)7, fields["_orderInLayer"].value);
        Assert.Equal("Front", fields["_sortingLayer"].value);
        Assert.Equal("Front", renderer.sortingLayerName);
        Assert.Equal("Front", order.sortingLayer);
        Assert.Equal(7, renderer.sortingOrder);
    }

    [Fact]
    public void ResetCopiesTheRenderersValuesIn()
    {
        var go = new GameObject("Sprite", typeof(MeshRenderer));
        go.GetComponent<Renderer>().sortingLayerName = "Back";
        go.GetComponent<Renderer>().sortingOrder = 4;
        // Outside play mode, adding RenderOrder copies the renderer's existing order and layer
        // into its serialized fields.
        Application.isPlaying = false;
        var fields = Inspect(go.AddComponent<RenderOrder>());
        Assert.Equal((object)4, fields["_orderInLayer"].value);
        // The popup shows no value while the serialized string still holds "Back".
        Assert.Null(fields["_sortingLayer"].value);
        Assert.Equal("Back", new SerializedObject(go.GetComponent<RenderOrder>()).FindProperty("_sortingLayer").stringValue);
    }

    [Fact]
    public void MeshGeneratorColourShowsOnlyWithVertexColours()
    {
        var generator = new GameObject("Shape", typeof(MeshGenerator)).GetComponent<MeshGenerator>();
        var fields = Inspect(generator);
        // The colour row is left out while colorVertexes is false.
        Assert.Equal(new[] { "outline", "material", "generateOnAwake", "colorVertexes" }, fields.Keys);

        generator.colorVertexes = true;
        generator.color = Color.red;
        // The row heights are 18 px, and the colour row shows without being greyed once vertex
        // colours are on.
        Assert.Equal((Color.red, false, 18f), Inspect(generator)["color"]);
    }

    [Fact]
    public void AttributesHideGreyAndWarn()
    {
        var target = new GameObject("Target", typeof(Attributed)).GetComponent<Attributed>();
        var fields = Inspect(target);
        Assert.False(fields["hidden"].greyed || fields["greyed"].greyed);
        Assert.True(fields.ContainsKey("plainOnly"));
        Assert.Equal(MessageType.Warning, fields["needed is required"].value);
        // Seven rows stacked 18 px apart: flag, mode, hidden, greyed, plainOnly, needed, and the
        // warning that needed is empty.
        Assert.Equal(new[] { 0f, 18f, 36f, 54f, 72f, 90f, 108f }, EditorGUI.drawn.Select(d => d.rect.y));

        target.flag = true;
        target.mode = Mode.Fancy;
        target.needed = new Material();
        fields = Inspect(target);
        Assert.False(fields.ContainsKey("hidden"));
        Assert.True(fields["greyed"].greyed);
        Assert.False(fields.ContainsKey("plainOnly"));
        Assert.False(fields.ContainsKey("needed is required"));
        // With flag on, mode Fancy and needed set, hidden and plainOnly vanish and the warning
        // goes. That leaves four rows, with greyed still shown but greyed out.
        Assert.Equal(new[] { 0f, 18f, 36f, 54f }, EditorGUI.drawn.Select(d => d.rect.y));
    }

    [Fact]
    public void TextGizmoLabelsAreDrawnOnRepaintThenCleared()
    {
        // While the static list is null, DrawText queues nothing and a repaint draws nothing.
        TextGizmo.data = null;
        TextGizmo.DrawText("ignored", Vector3.zero);
        SceneView.RepaintAll();
        Assert.Empty(Handles.drawn);

        TextGizmo.data = new List<TextGizmo.TextData>();
        Gizmos.color = Color.cyan;
        TextGizmo.DrawText("speed 3", new Vector3(1, 2, 0), 20);
        SceneView.RepaintAll();
        var label = Assert.Single(Handles.drawn);
        // The label takes the gizmo colour current at DrawText time and the given font size. The
        // repaint then empties the queue.
        Assert.Equal(("speed 3", 2f, Color.cyan, 20), (label.text, label.position.y, label.style.normal.textColor, label.style.fontSize));
        Assert.Empty(TextGizmo.data);
        // The list is static, so it is set back to null for the tests that follow.
        TextGizmo.data = null;
    }
}

/*
 * Keeps serialized copies of a renderer's sorting layer and order so they can be edited and saved.
 * Reset copies the renderer's current values into the fields, and OnValidate pushes the fields
 * back to the renderer.
 */
using UnityEngine;

/// <summary>
/// Utility to allow editing of the sorting layer and order.
/// </summary>
[ExecuteAlways]
[RequireComponent(typeof(MeshRenderer))]
public class RenderOrder : MonoBehaviour
{
    [SortingLayer]
    [SerializeField]
    private string _sortingLayer;
    [SerializeField]
    private int _orderInLayer;

    public string sortingLayer
    {
        get {return GetComponent<Renderer>().sortingLayerName;}
        // Setters update both the serialized field and the renderer, while getters read only the
        // renderer.
        set {_sortingLayer = value; GetComponent<Renderer>().sortingLayerName = value;}
    }

    public int orderInLayer
    {
        get {return GetComponent<Renderer>().sortingOrder;}
        set {_orderInLayer = value; GetComponent<Renderer>().sortingOrder = value;}
    }

    void Reset ()
    {
        _sortingLayer = sortingLayer;
        _orderInLayer = orderInLayer;
    }

    void OnValidate ()
    {
        sortingLayer = _sortingLayer;
        orderInLayer = _orderInLayer;
    }
}

// Stand-in for Unity's UI (no Unity on this machine): a canvas raycaster that hits the UI elements
// under its canvas whose screen rectangle holds the point.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A UI element; the host places it at a screen rectangle (pixels from the bottom left).
    /// </summary>
    public class Graphic : Behaviour
    {
        public Rect screenRect;
    }

    public class GraphicRaycaster : Behaviour
    {
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            Collect(transform, eventData.position, resultAppendList);
        }

        static void Collect(Transform t, Vector2 point, List<RaycastResult> results)
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (var g in t.gameObject.components)
                if (g is Graphic graphic && graphic.enabled && graphic.screenRect.Contains(point))
                    results.Add(new RaycastResult { gameObject = t.gameObject });
            foreach (var child in t.children) Collect(child, point, results);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; set; }
    }

    public class PointerEventData
    {
        public Vector2 position { get; set; }
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}

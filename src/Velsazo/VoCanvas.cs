/*
 * Keeps a static list of enabled canvases and reports whether a screen point lands on UI graphics
 * on any of them. OnEnable and OnDisable keep the list in step with each canvas's enabled state.
 * RaycastScreenPos checks the canvases in list order and returns at the first hit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Velsazo
{
    [RequireComponent(typeof(Canvas))]
    public class VoCanvas : MonoBehaviour
    {
        public static List<VoCanvas> allCanvases = new List<VoCanvas>();
        GraphicRaycaster _raycaster;
        protected GraphicRaycaster raycaster
        {
            get
            {
                // The raycaster is looked up on first use and cached.
                if (_raycaster == null)
                    _raycaster = GetComponent<GraphicRaycaster>();
                return _raycaster;
            }
        }
        private void OnEnable()
        {
            allCanvases.Add(this);
        }
        private void OnDisable()
        {
            allCanvases.Remove(this);
        }

        public static bool RaycastScreenPos(Vector2 screenPos)
        {
            if(allCanvases.Count > 0)
            {
                // One pointer event holding only the position is reused for every canvas.
                PointerEventData ped = new PointerEventData(EventSystem.current);
                ped.position = screenPos;

                foreach (VoCanvas c in allCanvases)
                {
                    List<RaycastResult> results = new List<RaycastResult>();
                    c.raycaster.Raycast(ped, results);

                    // A single hit on any canvas is enough; an empty list gives false.
                    if (results.Count > 0) return true;
                }
            }
            return false;
        }
    }
}

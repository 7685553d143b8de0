// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems). Buttons and
// scroll views hold the handlers a scene wires to them; the host fires them.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    /// <summary>Pointer down, pointer up and click, as the scene's event triggers and onClick call them.</summary>
    public class Button : Behaviour
    {
        public System.Action onPointerDown, onPointerUp, onClick;
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public System.Action onBeginDrag, onEndDrag;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem
    {
        public static EventSystem current = new EventSystem();

        /// <summary>Active UI graphics whose screen rectangle holds the point, topmost first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            var hits = new List<RaycastResult>();
            foreach (var go in Engine.Objects)
            {
                var graphic = go.GetComponent<UI.Graphic>();
                if (!go.activeInHierarchy || !(go.transform is RectTransform rt) || graphic == null || !graphic.enabled || !graphic.raycastTarget) continue;
                Vector3 p = rt.position, s = rt.lossyScale;
                if (Mathf.Abs(eventData.position.x - p.x) <= Mathf.Abs(rt.sizeDelta.x * s.x) / 2 && Mathf.Abs(eventData.position.y - p.y) <= Mathf.Abs(rt.sizeDelta.y * s.y) / 2)
                    hits.Add(new RaycastResult { gameObject = go });
            }
            hits.Reverse();
            raycastResults.AddRange(hits);
        }
    }
}

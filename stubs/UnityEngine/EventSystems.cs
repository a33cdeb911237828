// Stand-in for Unity's pointer events (UnityEngine.EventSystems); not Unity's code.

namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    // Made by the player's `drag`.
    public class PointerEventData
    {
        /// <summary>
        /// Unlike Unity's public constructor, which takes an EventSystem, this one is internal and
        /// takes none.
        /// </summary>
        internal PointerEventData() { }
        public Vector2 delta { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
    }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): images on
// RectTransforms, canvas groups, and the pointer handlers that Engine sends a touch to.
namespace UnityEngine.UI {
	public class Image : MonoBehaviour {
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class CanvasGroup : Behaviour { }
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public Vector2 position;
	}

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}

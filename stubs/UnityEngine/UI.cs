// A plain stand-in for the Unity engine's UI text and event system: the host calls OnPointerEnter
// and OnPointerExit as the event system would.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public Color color { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

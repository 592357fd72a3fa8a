// Stand-in for Unity's event system (namespace UnityEngine.EventSystems): the pointer handler
// interfaces the host calls for `pointer down|up OBJECT`.
namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

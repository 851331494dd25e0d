// Stand-in for Unity UI (not Unity itself): UnityEngine.UI, UnityEngine.EventSystems and
// UnityEngine.Events, with only the members that the game's scripts call.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public HorizontalWrapMode horizontalOverflow { get; set; } = HorizontalWrapMode.Overflow;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class Button : MonoBehaviour
    {
        public Image image { get; set; }
    }

    public class InputField : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Scrollbar : MonoBehaviour
    {
        float position;
        public float value { get { return position; } set { position = Mathf.Clamp01(value); } }
    }

    public class ScrollRect : MonoBehaviour { }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    // The host hands a triangle stream in and reads back what the effects left in it.
    public class VertexHelper
    {
        readonly List<UIVertex> stream = new List<UIVertex>();
        public VertexHelper(List<UIVertex> triangles) { stream.AddRange(triangles); }
        public void GetUIVertexStream(List<UIVertex> output) { output.Clear(); output.AddRange(stream); }
        public void Clear() { stream.Clear(); }
        public void AddUIVertexTriangleStream(List<UIVertex> verts) { stream.AddRange(verts); }
    }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        public bool IsActive() { return enabled && gameObject.activeInHierarchy; }
        public abstract void ModifyMesh(VertexHelper vh);
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }

    public class BaseEventData { }

    // The host presses and releases the pointer on it, as the EventSystem does.
    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : Events.UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers { get; set; } = new List<Entry>();

        void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry entry in triggers.ToArray())
                if (entry.eventID == id) entry.callback.Invoke(eventData);
        }

        public virtual void OnPointerDown(BaseEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
        public virtual void OnPointerUp(BaseEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
    }
}

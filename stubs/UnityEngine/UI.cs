// Stand-in for the Unity engine's UI, events, EventSystem, TextMesh Pro and Input System packages.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }

    public class TMP_Dropdown : UnityEngine.Behaviour
    {
        public int value;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        /// <summary>
        /// Searched anew on each read, while Unity returns the EventSystem that was last enabled.
        /// </summary>
        public static EventSystem current => FindAnyObjectByType<EventSystem>();
        public GameObject currentSelectedGameObject;
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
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

namespace UnityEngine.InputSystem
{
    [Serializable]
    public class InputAction
    {
        /// <summary>The control's current value, set by the host in place of a device.</summary>
        public object value;

        /// <summary>
        /// A value of another type gives default here, while the Input System's ReadValue throws.
        /// </summary>
        public TValue ReadValue<TValue>() where TValue : struct => value is TValue v ? v : default;
    }
}

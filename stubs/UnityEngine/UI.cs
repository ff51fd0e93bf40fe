// Stand-in for Unity UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events): graphics, buttons, input fields, scroll rects.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    /// <summary>
    /// UI types keep only the state that the renderer and tests read. UnityEvent.Invoke walks a
    /// copy of its listener list, so a listener added during a call runs from the next Invoke on.
    /// ScrollRect only stores a position and does no scrolling of its own.
    /// </summary>
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }
    }

    public class BaseEventData
    {
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Image : Graphic
    {
        public enum Type
        {
            Simple,
            Filled
        }

        public Type type { get; set; }
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;
        public int fontSize { get; set; } = 14;
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        public Image image
        {
            get { return GetComponent<Image>(); }
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (isActiveAndEnabled && interactable)
            {
                onClick.Invoke();
            }
        }
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = string.Empty;
    }

    public class ScrollRect : UIBehaviour
    {
        public float horizontalNormalizedPosition { get; set; }
    }

    public class GraphicRaycaster : Behaviour
    {
    }
}

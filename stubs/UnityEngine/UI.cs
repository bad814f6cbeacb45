// A stand-in for the Unity engine, not Unity's code: the UI and the event system that the game's
// scripts and scenes use, written from their use. Nothing is drawn; a Text prints its changes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string shown;

        public string text
        {
            get { return shown; }
            set
            {
                if (shown != value) Engine.Output(gameObject.name + ": " + value);
                shown = value;
            }
        }
    }

    public class Image : Behaviour
    {
        public Color color;
    }

    /// <summary> What the event system moves the selection between. </summary>
    public class Selectable : Behaviour { }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        bool on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        float current;
        public float minValue, maxValue = 1f;
        public bool wholeNumbers;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get { return current; }
            set
            {
                value = Math.Clamp(value, minValue, maxValue);
                if (wholeNumbers) value = MathF.Round(value);
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Dropdown : Selectable
    {
        int current;
        public List<string> options = new List<string>();
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        public int value
        {
            get { return current; }
            set
            {
                // The value is not clamped to the options here, unlike Unity's Dropdown, which
                // keeps it within the options list.
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Scrollbar : Behaviour
    {
        float current;
        internal ScrollRect scrollRect;

        /// <summary> 1 shows the top of the content, 0 its bottom. </summary>
        public float value
        {
            get { return current; }
            set
            {
                current = Math.Clamp(value, 0f, 1f);
                // The scrollbar moves the content itself and reads its ScrollRect, which is null
                // until verticalScrollbar has been assigned, so setting value before that throws;
                // Unity's Scrollbar works without such a link.
                var content = scrollRect.content;
                var view = (RectTransform)scrollRect.transform;
                content.anchoredPosition = new Vector2(content.anchoredPosition.x, (1f - current) * (content.sizeDelta.y - view.sizeDelta.y));
            }
        }
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        Scrollbar scrollbar;

        public Scrollbar verticalScrollbar
        {
            get { return scrollbar; }
            set
            {
                scrollbar = value;
                value.scrollRect = this;
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.UI;

    public enum MoveDirection
    {
        Left,
        Up,
        Right,
        Down,
        None,
    }

    public class AxisEventData
    {
        public MoveDirection moveDir;
        internal bool used;

        public void Use() => used = true;
    }

    public interface IMoveHandler
    {
        void OnMove(AxisEventData eventData);
    }

    /// <summary> With the standalone input module's part: Vertical moves the selection, Horizontal sends OnMove or steps a Slider, Submit clicks. </summary>
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject firstSelectedGameObject;

        public GameObject currentSelectedGameObject { get; private set; }

        void Awake() => current = this;

        void Start() => currentSelectedGameObject = firstSelectedGameObject;

        void Update()
        {
            // Selection moves through selectables in creation order, not by screen position as
            // Unity's navigation does.
            var selectables = Engine.objects.Where(o => o.GetComponent<Selectable>() != null).ToList();
            int index = selectables.IndexOf(currentSelectedGameObject);
            if (Input.Down("Vertical-") && index + 1 < selectables.Count) currentSelectedGameObject = selectables[index + 1];
            if (Input.Down("Vertical+") && index > 0) currentSelectedGameObject = selectables[index - 1];
            var selected = currentSelectedGameObject;
            if (selected == null) return;
            int step = Input.Down("Horizontal-") ? -1 : Input.Down("Horizontal+") ? 1 : 0;
            if (step != 0)
            {
                var e = new AxisEventData { moveDir = step < 0 ? MoveDirection.Left : MoveDirection.Right };
                foreach (var handler in selected.components.OfType<IMoveHandler>()) handler.OnMove(e);
                var slider = selected.GetComponent<Slider>();
                if (!e.used && slider != null) slider.value += step * (slider.wholeNumbers ? 1f : (slider.maxValue - slider.minValue) / 10f);
            }
            if (Input.Down("Submit"))
            {
                selected.GetComponent<Button>()?.onClick.Invoke();
                var toggle = selected.GetComponent<Toggle>();
                if (toggle != null) toggle.isOn = !toggle.isOn;
            }
        }
    }
}

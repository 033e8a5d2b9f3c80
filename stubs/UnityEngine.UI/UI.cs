// Stand-in for the engine's UnityEngine.UI widgets (no rendering): they hold the state that scripts set and the start prints.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        Sprite _override;
        float _fill = 1f;
        public Sprite overrideSprite { get { return _override != null ? _override : sprite; } set { _override = value; } }
        public float fillAmount { get { return _fill; } set { _fill = Math.Clamp(value, 0f, 1f); } }
    }

    public class Selectable : MonoBehaviour, IPointerDownHandler
    {
        public bool interactable = true;
        /// <summary>
        /// No CanvasGroup above the widget is consulted, whereas in Unity a parent CanvasGroup with
        /// interactable off makes this false.
        /// </summary>
        public bool IsInteractable() { return interactable && isActiveAndEnabled; }
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (IsInteractable()) EventSystem.current.SetSelectedGameObject(gameObject);
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent {}
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> {}
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool _isOn = true;
        public bool isOn { get { return _isOn; } set { if (_isOn == value) return; _isOn = value; onValueChanged.Invoke(value); } }
        public void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) isOn = !isOn; }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData() {}
            public OptionData(string text) { this.text = text; }
        }
        public class DropdownEvent : UnityEvent<int> {}
        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options = new List<OptionData>();
        int _value;
        /// <summary>
        /// Any number is kept as set, whereas Unity's Dropdown clamps value to the range of its
        /// options.
        /// </summary>
        public int value { get { return _value; } set { if (_value == value) return; _value = value; onValueChanged.Invoke(value); } }
    }
}

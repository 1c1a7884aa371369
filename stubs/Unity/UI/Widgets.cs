// Stand-in for Unity's UnityEngine.UI widgets: their state and events as the game reads and drives them. Nothing is
// drawn or laid out.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>Screen-space overlay: a screen point is a world point.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // cam is ignored and this always returns true, whereas Unity projects through the
            // camera onto the rectangle's plane and returns false on a miss.
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        string m_Text = "";

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Image : MaskableGraphic
    {
        float m_FillAmount = 1f;

        public Sprite sprite { get; set; }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class RawImage : MaskableGraphic
    {
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public bool interactable { get; set; } = true;

        /// <summary>
        /// Unity also returns false when a parent CanvasGroup blocks interaction, but here only the
        /// flag counts.
        /// </summary>
        public virtual bool IsInteractable() { return interactable; }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        readonly ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        /// <summary>
        /// The setter drops its value, whereas Unity's replaces the event; the other onValueChanged
        /// setters in this file do the same.
        /// </summary>
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { } }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
                m_OnClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        readonly ToggleEvent m_OnValueChanged = new ToggleEvent();
        bool m_IsOn;

        public ToggleEvent onValueChanged { get { return m_OnValueChanged; } set { } }

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                    return;
                m_IsOn = value;
                m_OnValueChanged.Invoke(value);
            }
        }

        public void SetIsOnWithoutNotify(bool value) { m_IsOn = value; }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable())
                return;
            isOn = !m_IsOn;
        }
    }

    public class InputField : Selectable
    {
        public enum ContentType { Name = 5 }
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);
        public class OnChangeEvent : UnityEvent<string> { }

        readonly OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        string m_Text = "";

        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { } }
        public OnValidateInput onValidateInput { get; set; }
        public int characterLimit { get; set; }
        /// <summary>
        /// This is only stored, whereas in Unity the Name type also sets a character validation
        /// that nothing here applies.
        /// </summary>
        public ContentType contentType { get; set; }
        public Text textComponent { get; set; }
        public bool readOnly { get; set; }
        public bool isFocused { get; private set; }

        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit)
                    v = v.Substring(0, characterLimit);
                if (v == m_Text)
                    return;
                m_Text = v;
                if (textComponent != null)
                    textComponent.text = v;
                m_OnValueChanged.Invoke(v);
            }
        }

        /// <summary>Typing from the keyboard: each character through onValidateInput (0 drops it) and the character limit.</summary>
        public void ProcessTyping(string input)
        {
            if (!IsInteractable() || readOnly)
                return;
            isFocused = true;
            foreach (char typed in input)
            {
                char c = onValidateInput != null ? onValidateInput(m_Text, m_Text.Length, typed) : typed;
                if (c == '\0' || (characterLimit > 0 && m_Text.Length >= characterLimit))
                    continue;
                text = m_Text + c;
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
        }

        public class DropdownEvent : UnityEvent<int> { }

        readonly DropdownEvent m_OnValueChanged = new DropdownEvent();
        List<OptionData> m_Options = new List<OptionData>();
        /// <summary>
        /// There is no value setter, so this stays 0 and the caption shows the first option,
        /// whereas Unity's Dropdown has a settable value.
        /// </summary>
        int m_Value;

        public DropdownEvent onValueChanged { get { return m_OnValueChanged; } set { } }
        public Text captionText { get; set; }
        public List<OptionData> options { get { return m_Options; } set { m_Options = value; RefreshShownValue(); } }

        public void ClearOptions() { m_Options.Clear(); m_Value = 0; RefreshShownValue(); }
        public void AddOptions(List<string> options) { foreach (string s in options) m_Options.Add(new OptionData(s)); RefreshShownValue(); }

        public void RefreshShownValue()
        {
            if (captionText != null)
                captionText.text = m_Value < m_Options.Count ? m_Options[m_Value].text : "";
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        /// <summary>
        /// Unity exposes this as onValueChanged, but with no accessor here, Invoke reaches no
        /// listeners.
        /// </summary>
        readonly SliderEvent m_OnValueChanged = new SliderEvent();
        float m_Value;

        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        public bool wholeNumbers { get; set; }

        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers)
                    v = Mathf.Round(v);
                if (v == m_Value)
                    return;
                m_Value = v;
                m_OnValueChanged.Invoke(v);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        /// <summary>
        /// This is a plain property, whereas Unity's keeps the value within 0 to 1 and raises
        /// onValueChanged.
        /// </summary>
        public float value { get; set; }
    }

    public class ScrollRect : UIBehaviour
    {
        RectTransform m_Content;

        Scrollbar m_VerticalScrollbar;

        /// <summary>A prefab can't name it either: the child "Scrollbar Vertical".</summary>
        public Scrollbar verticalScrollbar
        {
            get
            {
                if (m_VerticalScrollbar == null)
                {
                    Transform t = transform.Find("Scrollbar Vertical");
                    m_VerticalScrollbar = t != null ? t.GetComponent<Scrollbar>() : null;
                }
                return m_VerticalScrollbar;
            }
            set { m_VerticalScrollbar = value; }
        }

        /// <summary>The scrolled content: a prefab can't name it, so it is the child "Viewport/Content" or "Content".</summary>
        public RectTransform content
        {
            get
            {
                if (m_Content == null)
                {
                    Transform t = transform.Find("Viewport/Content") ?? transform.Find("Content");
                    m_Content = t as RectTransform;
                }
                return m_Content;
            }
            set { m_Content = value; }
        }
    }
}

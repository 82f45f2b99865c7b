// Stand-in for UnityEngine.UI's controls: Button, Toggle, ToggleGroup, Slider, InputField,
// ScrollRect, with real events. The host's `click` command calls OnPointerClick.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        [SerializeField] Graphic m_TargetGraphic;
        public Graphic targetGraphic { get => m_TargetGraphic; set => m_TargetGraphic = value; }
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
        /// <summary>
        /// Parent CanvasGroups are not consulted here, unlike Unity, where a non-interactable
        /// CanvasGroup blocks interaction.
        /// </summary>
        public virtual bool IsInteractable() { return m_Interactable && isActiveAndEnabled; }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void Select() { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>
        /// eventData is ignored, unlike Unity, which acts only on a left-button click.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsInteractable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn;
        [SerializeField, HideInInspector] ToggleGroup m_Group;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public bool isOn { get => m_IsOn; set => Set(value, true); }

        public ToggleGroup group
        {
            get => m_Group;
            set { m_Group?.UnregisterToggle(this); m_Group = value; m_Group?.RegisterToggle(this); if (m_IsOn) m_Group?.NotifyToggleOn(this); }
        }

        public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

        void Set(bool value, bool notify)
        {
            if (m_IsOn == value) return;
            if (!value && m_Group != null && !m_Group.allowSwitchOff && m_Group.ActiveToggles().All(t => t == this) && notify && isActiveAndEnabled) return;
            m_IsOn = value;
            if (value && m_Group != null) m_Group.NotifyToggleOn(this, notify);
            if (notify) onValueChanged.Invoke(value);
        }

        protected override void OnEnable() { m_Group?.RegisterToggle(this); }
        protected override void OnDisable() { m_Group?.UnregisterToggle(this); }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsInteractable()) isOn = !isOn;
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        readonly List<Toggle> toggles = new List<Toggle>();
        [SerializeField] bool m_AllowSwitchOff;
        public bool allowSwitchOff { get => m_AllowSwitchOff; set => m_AllowSwitchOff = value; }

        public void RegisterToggle(Toggle toggle) { if (!toggles.Contains(toggle)) toggles.Add(toggle); }
        public void UnregisterToggle(Toggle toggle) { toggles.Remove(toggle); }
        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            foreach (Toggle t in toggles.ToArray())
                if (t != toggle)
                {
                    if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false);
                }
        }
        public bool AnyTogglesOn() { return toggles.Any(t => t.isOn); }
        public IEnumerable<Toggle> ActiveToggles() { return toggles.Where(t => t.isOn); }
        public Toggle GetFirstActiveToggle() { return ActiveToggles().FirstOrDefault(); }
        public void SetAllTogglesOff(bool sendCallback = true)
        {
            bool old = m_AllowSwitchOff;
            m_AllowSwitchOff = true;
            foreach (Toggle t in toggles.ToArray()) { if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false); }
            m_AllowSwitchOff = old;
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] bool m_WholeNumbers;
        [SerializeField] float m_Value;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value, false); } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value, false); } }
        public bool wholeNumbers { get => m_WholeNumbers; set => m_WholeNumbers = value; }
        public Direction direction { get; set; }
        public float value { get => m_Value; set => Set(value, true); }
        public float normalizedValue
        {
            get => Mathf.Approximately(m_MinValue, m_MaxValue) ? 0 : Mathf.InverseLerp(m_MinValue, m_MaxValue, m_Value);
            set => this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value);
        }
        public RectTransform fillRect { get; set; }
        public RectTransform handleRect { get; set; }

        public void SetValueWithoutNotify(float input) { Set(input, false); }

        void Set(float input, bool notify)
        {
            float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_WholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            if (notify) onValueChanged.Invoke(v);
        }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }

        [SerializeField] string m_Text = "";

        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public SubmitEvent onSubmit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public ContentType contentType { get; set; }
        public int characterLimit { get; set; }
        public Graphic placeholder { get; set; }
        public Text textComponent { get; set; }
        /// <summary>
        /// This is always false here, while Unity reports whether the field has keyboard focus.
        /// </summary>
        public bool isFocused => false;

        public string text
        {
            get => m_Text;
            // characterLimit and contentType are not applied here, unlike Unity, which cuts text
            // to the limit before storing it.
            set { string v = value ?? ""; if (m_Text == v) return; m_Text = v; onValueChanged.Invoke(v); }
        }

        public void SetTextWithoutNotify(string input) { m_Text = input ?? ""; }

        /// <summary>Ends an edit as a player would: onEndEdit with the text.</summary>
        public void EndEdit() { onEndEdit.Invoke(m_Text); }
        public void ActivateInputField() { }
        public void DeactivateInputField() { }
    }

    public class Scrollbar : Selectable
    {
        /// <summary>
        /// The value is stored without clamping and no event fires, unlike Unity's Scrollbar, which
        /// clamps it to 0–1 and raises onValueChanged.
        /// </summary>
        public float value { get; set; }
        public float size { get; set; } = 1f;
    }

    public class ScrollRect : UIBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField, HideInInspector] RectTransform m_Content;
        [SerializeField, HideInInspector] RectTransform m_Viewport;
        public RectTransform content { get => m_Content; set => m_Content = value; }
        public RectTransform viewport { get => m_Viewport; set => m_Viewport = value; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public Vector2 velocity { get; set; }
        /// <summary>
        /// The three positions are separate values that move nothing, unlike Unity, where
        /// normalizedPosition is the pair of horizontal and vertical positions and setting any of
        /// them moves the content.
        /// </summary>
        public Vector2 normalizedPosition { get; set; }
        public float horizontalNormalizedPosition { get; set; }
        public float verticalNormalizedPosition { get; set; } = 1f;
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
        public void StopMovement() { velocity = Vector2.zero; }
    }
}

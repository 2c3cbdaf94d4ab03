// Stand-in for Unity's UnityEngine.UI: Graphic (color, CrossFadeAlpha tweened in Update), Text,
// Image, Selectable, Button, Toggle, Scrollbar. No layout or drawing: the host reads the values.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        private Color m_Color = Color.white;
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }

        // The CrossFadeAlpha multiplier (Unity keeps it on the CanvasRenderer, apart from color);
        // what shows is color.a * alpha.
        public float alpha { get; private set; } = 1f;
        public float visibleAlpha { get { return color.a * alpha; } }

        private float m_FadeFrom, m_FadeTo, m_FadeTime, m_FadeElapsed;
        private bool m_Fading, m_FadeUnscaled;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            // Like Unity's tween runner: no time or an inactive object jumps to the end.
            if (duration <= 0f || !gameObject.activeInHierarchy)
            {
                m_Fading = false;
                this.alpha = alpha;
                return;
            }
            m_FadeFrom = this.alpha;
            m_FadeTo = alpha;
            m_FadeTime = duration;
            m_FadeElapsed = 0f;
            m_FadeUnscaled = ignoreTimeScale;
            m_Fading = true;
        }

        protected void Update()
        {
            if (!m_Fading) return;
            m_FadeElapsed += m_FadeUnscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            float t = Mathf.Clamp01(m_FadeElapsed / m_FadeTime);
            alpha = m_FadeFrom + (m_FadeTo - m_FadeFrom) * t;
            if (t >= 1f) m_Fading = false;
        }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;

        protected bool IsClickable() { return interactable && enabled && gameObject.activeInHierarchy; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        // Instantiate gives a clone its own event: runtime listeners are not copied, as in Unity.
        [field: NonSerialized]
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsClickable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        [NonSerialized]
        public ToggleEvent onValueChanged = new ToggleEvent();

        private bool m_IsOn;
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsClickable()) isOn = !isOn;
        }
    }

    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float> { }

        [field: NonSerialized]
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();

        private float m_Value;
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (m_Value == v) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}

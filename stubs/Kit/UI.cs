// Stand-in for Unity's UnityEngine.UI: Graphic (color; CrossFadeAlpha keeps only the alpha that it
// fades to, for tests to read), Text, Image, Selectable, Button, Toggle, Scrollbar. No layout or
// drawing: the host reads the values.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        private Color m_Color = Color.white;
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }

        public float fadeAlpha { get; private set; } = 1f;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { fadeAlpha = alpha; }
    }

    public class Text : Graphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : Graphic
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
        // Instantiate gives a clone its own event: runtime listeners are not copied, as in Unity.
        [field: NonSerialized]
        public UnityEvent onClick { get; } = new UnityEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsClickable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [NonSerialized]
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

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
            isOn = !isOn;
        }
    }

    public class Scrollbar : Selectable
    {
        [field: NonSerialized]
        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();
    }
}

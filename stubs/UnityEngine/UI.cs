// A plain stand-in for the Unity engine: its UI module (Canvas, UnityEngine.UI).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        public Sprite sprite;
        public Type type;
        private float m_FillAmount = 1f;

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Text : MaskableGraphic
    {
        private string m_Text = string.Empty;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>
        /// Press has no counterpart in Unity's Button, which runs onClick from pointer clicks and
        /// submit events.
        /// </summary>
        public void Press()
        {
            if (isActiveAndEnabled && interactable)
            {
                onClick.Invoke();
            }
        }
    }

    public class InputField : Selectable
    {
        private string m_Text = string.Empty;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;

            public OptionData()
            {
            }

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        public class DropdownEvent : UnityEvent<int>
        {
        }

        public List<OptionData> options = new List<OptionData>();
        public Text captionText;
        public DropdownEvent onValueChanged = new DropdownEvent();
        private int m_Value;

        public int value
        {
            get { return m_Value; }
            set
            {
                int v = Mathf.Clamp(value, 0, Mathf.Max(0, options.Count - 1));
                if (v == m_Value)
                {
                    return;
                }
                m_Value = v;
                RefreshShownValue();
                onValueChanged.Invoke(m_Value);
            }
        }

        public void RefreshShownValue()
        {
            if (captionText != null)
            {
                captionText.text = m_Value < options.Count ? options[m_Value].text : string.Empty;
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue;
        public float maxValue = 1f;
        private float m_Value;

        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == m_Value)
                {
                    return;
                }
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : MonoBehaviour
    {
        public enum MovementType
        {
            Unrestricted,
            Elastic,
            Clamped
        }

        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;
        public MovementType movementType = MovementType.Elastic;
        private Vector2 m_Position;

        /// <summary>
        /// Unlike Unity, where this value comes from the content's place in the viewport and
        /// setting it moves the content, this stub stores the vector unclamped and never moves the
        /// content.
        /// </summary>
        public Vector2 normalizedPosition
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        public float horizontalNormalizedPosition
        {
            get { return m_Position.x; }
            set { m_Position.x = value; }
        }

        public float verticalNormalizedPosition
        {
            get { return m_Position.y; }
            set { m_Position.y = value; }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class AspectRatioFitter : MonoBehaviour
    {
        public enum AspectMode
        {
            None,
            WidthControlsHeight,
            HeightControlsWidth,
            FitInParent,
            EnvelopeParent
        }

        private AspectMode m_AspectMode;
        private float m_AspectRatio = 1f;

        public AspectMode aspectMode
        {
            get { return m_AspectMode; }
            set { m_AspectMode = value; UpdateRect(); }
        }

        public float aspectRatio
        {
            get { return m_AspectRatio; }
            set { m_AspectRatio = value; UpdateRect(); }
        }

        private void OnEnable()
        {
            UpdateRect();
        }

        /// <summary>
        /// The stub fits the size only on enable and when aspectMode or aspectRatio is set, not
        /// when the parent is resized, unlike Unity, which fits it again on each layout pass.
        /// </summary>
        private void UpdateRect()
        {
            if (!isActiveAndEnabled || m_AspectRatio <= 0f)
            {
                return;
            }
            RectTransform rt = gameObject.AddComponent<RectTransform>();
            Vector2 size = rt.sizeDelta;
            RectTransform parent = rt.parent as RectTransform;
            switch (m_AspectMode)
            {
                case AspectMode.WidthControlsHeight:
                    size.y = size.x / m_AspectRatio;
                    break;
                case AspectMode.HeightControlsWidth:
                    size.x = size.y * m_AspectRatio;
                    break;
                case AspectMode.FitInParent:
                case AspectMode.EnvelopeParent:
                    if (parent == null)
                    {
                        return;
                    }
                    size = parent.sizeDelta;
                    bool wider = size.x > size.y * m_AspectRatio;
                    if (wider == (m_AspectMode == AspectMode.FitInParent))
                    {
                        size.x = size.y * m_AspectRatio;
                    }
                    else
                    {
                        size.y = size.x / m_AspectRatio;
                    }
                    break;
                default:
                    return;
            }
            rt.sizeDelta = size;
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
    }
}

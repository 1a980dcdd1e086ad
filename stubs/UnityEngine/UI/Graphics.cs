// Stand-in for the Unity engine (UnityEngine.UI): Graphic, Image, Text, Selectable, Button (+onClick) and ScrollRect as state holders. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI components.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>A UI element with a color that GraphicRaycaster can hit.</summary>
    public abstract class Graphic : UIBehaviour
    {
        Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public bool raycastTarget { get; set; } = true;

        public Material material { get; set; }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        /// <summary>The nearest Canvas on this object or a parent.</summary>
        public Canvas canvas
        {
            get
            {
                Transform t = transform;
                while (t != null)
                {
                    Canvas c = t.GetComponent<Canvas>();
                    if (c != null) return c;
                    t = t.parent;
                }
                return null;
            }
        }

        /// <summary>Sets the alpha at once (there is no renderer to fade).</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            Color c = m_Color;
            m_Color = new Color(c.r, c.g, c.b, alpha);
        }

        /// <summary>Sets the color at once (there is no renderer to fade).</summary>
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            m_Color = useAlpha ? targetColor : new Color(targetColor.r, targetColor.g, targetColor.b, m_Color.a);
        }

        public virtual void SetAllDirty()
        {
        }

        public virtual void SetNativeSize()
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple = 0,
            Sliced = 1,
            Tiled = 2,
            Filled = 3
        }

        public enum FillMethod
        {
            Horizontal = 0,
            Vertical = 1,
            Radial90 = 2,
            Radial180 = 3,
            Radial360 = 4
        }

        float m_FillAmount = 1f;
        Sprite m_OverrideSprite;

        public Sprite sprite { get; set; }

        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
            set { m_OverrideSprite = value; }
        }

        public Type type { get; set; } = Type.Simple;
        public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
        public bool fillClockwise { get; set; } = true;
        public int fillOrigin { get; set; }
        public bool preserveAspect { get; set; }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); }
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Text : MaskableGraphic
    {
        string m_Text = string.Empty;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; } = FontStyle.Normal;
        public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;
        public float lineSpacing { get; set; } = 1f;
        public bool supportRichText { get; set; } = true;
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMinSize { get; set; } = 10;
        public int resizeTextMaxSize { get; set; } = 40;
    }

    /// <summary>Something the user can press; interactable unless turned off here or by a parent CanvasGroup.</summary>
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }

        public virtual bool IsInteractable()
        {
            if (!interactable) return false;
            Transform t = transform;
            while (t != null)
            {
                CanvasGroup[] groups = t.GetComponents<CanvasGroup>();
                if (groups != null)
                {
                    foreach (CanvasGroup g in groups)
                    {
                        if (g != null && g.enabled && !g.interactable) return false;
                        if (g != null && g.enabled && g.ignoreParentGroups) return true;
                    }
                }
                t = t.parent;
            }
            return true;
        }

        public virtual void Select()
        {
            EventSystem es = EventSystem.current;
            if (es != null)
            {
                es.SetSelectedGameObject(gameObject);
            }
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        ButtonClickedEvent m_OnClick;
        Button m_Owner;

        // Listeners added at run time belong to this button: a member-wise copy (Instantiate) starts with none.
        public ButtonClickedEvent onClick
        {
            get
            {
                if (!ReferenceEquals(m_Owner, this) || m_OnClick == null)
                {
                    m_OnClick = new ButtonClickedEvent();
                    m_Owner = this;
                }
                return m_OnClick;
            }
            set
            {
                m_OnClick = value;
                m_Owner = this;
            }
        }

        /// <summary>A click as the event system would deliver it: onClick runs when active and interactable.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public bool inertia { get; set; } = true;
        public float decelerationRate { get; set; } = 0.135f;
        public float scrollSensitivity { get; set; } = 1f;
        public Vector2 velocity { get; set; }

        float m_Horizontal;
        float m_Vertical;

        public float horizontalNormalizedPosition
        {
            get { return m_Horizontal; }
            set { m_Horizontal = value; }
        }

        public float verticalNormalizedPosition
        {
            get { return m_Vertical; }
            set { m_Vertical = value; }
        }

        public Vector2 normalizedPosition
        {
            get { return new Vector2(m_Horizontal, m_Vertical); }
            set
            {
                m_Horizontal = value.x;
                m_Vertical = value.y;
            }
        }

        public void StopMovement()
        {
            velocity = new Vector2(0f, 0f);
        }
    }
}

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
    }

    public abstract class MaskableGraphic : Graphic
    {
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

        float m_FillAmount = 1f;
        Sprite m_OverrideSprite;

        public Sprite sprite { get; set; }

        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
            set { m_OverrideSprite = value; }
        }

        public Type type { get; set; } = Type.Simple;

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
    }

    /// <summary>Something the user can press.</summary>
    public class Selectable : UIBehaviour
    {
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
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public bool inertia { get; set; } = true;
        public Vector2 velocity { get; set; }

        float m_Horizontal;
        float m_Vertical;

        /// <summary>
        /// Unity derives these positions from the content and viewport bounds and moves the content
        /// when they are set. Here they are plain stored values, never clamped.
        /// </summary>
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
    }
}

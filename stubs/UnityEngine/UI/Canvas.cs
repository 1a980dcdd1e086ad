// Stand-in for the Unity engine (UnityEngine): Canvas, CanvasGroup and RectTransform, as state holders for the UI stand-in.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;
        public int sortingOrder { get; set; }
        public Camera worldCamera { get; set; }

        /// <summary>True when no parent object holds a Canvas.</summary>
        public bool isRootCanvas
        {
            get
            {
                Transform p = transform.parent;
                while (p != null)
                {
                    if (p.GetComponent<Canvas>() != null) return false;
                    p = p.parent;
                }
                return true;
            }
        }

        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                Transform p = transform.parent;
                while (p != null)
                {
                    Canvas c = p.GetComponent<Canvas>();
                    if (c != null) root = c;
                    p = p.parent;
                }
                return root;
            }
        }
    }

    /// <summary>Alpha and interaction flags for a UI subtree. blocksRaycasts=false hides the subtree from GraphicRaycaster.</summary>
    public class CanvasGroup : Behaviour
    {
        float m_Alpha = 1f;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = value < 0f ? 0f : (value > 1f ? 1f : value); }
        }

        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    /// <summary>
    /// A UI transform. anchoredPosition is the local position's x/y (anchors are not solved against the parent);
    /// sizeDelta is the rectangle's size. On screen the rectangle is centred on the world position, sized
    /// sizeDelta * lossyScale (what GraphicRaycaster tests).
    /// </summary>
    public class RectTransform : Transform
    {
        public enum Edge
        {
            Left = 0,
            Right = 1,
            Top = 2,
            Bottom = 3
        }

        Vector2 m_SizeDelta = new Vector2(100f, 100f);
        Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get
            {
                Vector3 p = localPosition;
                return new Vector2(p.x, p.y);
            }
            set
            {
                Vector3 p = localPosition;
                localPosition = new Vector3(value.x, value.y, p.z);
            }
        }

        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        public Vector2 anchorMin
        {
            get { return m_AnchorMin; }
            set { m_AnchorMin = value; }
        }

        public Vector2 anchorMax
        {
            get { return m_AnchorMax; }
            set { m_AnchorMax = value; }
        }

        public Vector2 pivot
        {
            get { return m_Pivot; }
            set { m_Pivot = value; }
        }

        /// <summary>Lower-left corner relative to the anchors.</summary>
        public Vector2 offsetMin
        {
            get
            {
                Vector2 a = anchoredPosition;
                return new Vector2(a.x - m_SizeDelta.x * m_Pivot.x, a.y - m_SizeDelta.y * m_Pivot.y);
            }
            set
            {
                Vector2 max = offsetMax;
                SetOffsets(value, max);
            }
        }

        /// <summary>Upper-right corner relative to the anchors.</summary>
        public Vector2 offsetMax
        {
            get
            {
                Vector2 a = anchoredPosition;
                return new Vector2(a.x + m_SizeDelta.x * (1f - m_Pivot.x), a.y + m_SizeDelta.y * (1f - m_Pivot.y));
            }
            set
            {
                Vector2 min = offsetMin;
                SetOffsets(min, value);
            }
        }

        void SetOffsets(Vector2 min, Vector2 max)
        {
            m_SizeDelta = new Vector2(max.x - min.x, max.y - min.y);
            anchoredPosition = new Vector2(min.x + m_SizeDelta.x * m_Pivot.x, min.y + m_SizeDelta.y * m_Pivot.y);
        }

        /// <summary>The rectangle in local space: its corner at -pivot*size.</summary>
        public Rect rect
        {
            get { return new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y); }
        }

        /// <summary>The rectangle on screen: centred on the world position, sized sizeDelta * lossyScale.</summary>
        internal Rect ScreenRect()
        {
            Vector3 c = position;
            Vector3 s = lossyScale;
            float w = Math.Abs(m_SizeDelta.x * s.x);
            float h = Math.Abs(m_SizeDelta.y * s.y);
            return new Rect(c.x - w * 0.5f, c.y - h * 0.5f, w, h);
        }

        internal bool ScreenContains(Vector2 point)
        {
            Rect r = ScreenRect();
            if (r.width <= 0f || r.height <= 0f) return false;
            return point.x >= r.x && point.x <= r.x + r.width && point.y >= r.y && point.y <= r.y + r.height;
        }
    }
}

// Stand-in for the Unity engine (UnityEngine.EventSystems, UnityEngine.UI): EventSystem, pointer data, raycast results and GraphicRaycaster, answering from the RectTransforms under a screen point.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public abstract class AbstractEventData
    {
        protected bool m_Used;

        public virtual bool used
        {
            get { return m_Used; }
        }

        public virtual void Use()
        {
            m_Used = true;
        }

        public virtual void Reset()
        {
            m_Used = false;
        }
    }

    public class BaseEventData : AbstractEventData
    {
        readonly EventSystem m_EventSystem;

        public BaseEventData(EventSystem eventSystem)
        {
            m_EventSystem = eventSystem;
        }

        public GameObject selectedObject
        {
            get { return m_EventSystem != null ? m_EventSystem.currentSelectedGameObject : null; }
            set
            {
                if (m_EventSystem != null)
                {
                    m_EventSystem.SetSelectedGameObject(value, this);
                }
            }
        }
    }

    /// <summary>A pointer's state; the event system may be null.</summary>
    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public enum FramePressState
        {
            Pressed = 0,
            Released = 1,
            PressedAndReleased = 2,
            NotChanged = 3
        }

        public PointerEventData(EventSystem eventSystem)
            : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public InputButton button { get; set; } = InputButton.Left;
        public int pointerId { get; set; } = -1;
        public bool dragging { get; set; }
    }

    /// <summary>One hit of a UI raycast.</summary>
    public struct RaycastResult
    {
        public GameObject gameObject;
        public BaseRaycaster module;
        public float distance;
        public float index;
        public int depth;
        public int sortingOrder;
        public Vector3 worldPosition;
        public Vector3 worldNormal;
        public Vector2 screenPosition;

        public bool isValid
        {
            get { return module != null && gameObject != null; }
        }

        public void Clear()
        {
            this = new RaycastResult();
        }

        public override string ToString()
        {
            return "Name: " + (gameObject != null ? gameObject.name : "null") + "\nmodule: " + (module != null ? module.name : "null")
                + "\ndistance: " + distance + "\nindex: " + index + "\ndepth: " + depth;
        }
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);

        public abstract Camera eventCamera { get; }

        public virtual int sortOrderPriority
        {
            get { return int.MinValue; }
        }

        public virtual int renderOrderPriority
        {
            get { return int.MinValue; }
        }
    }

    /// <summary>
    /// The event system. current is the last enabled one on an active object (or the one set). RaycastAll asks every
    /// enabled GraphicRaycaster, higher canvas sortingOrder first.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;

        static EventSystem()
        {
            Host.Resetting += () => { s_Current = null; };
        }

        GameObject m_Selected;
        bool m_Selecting;

        public static EventSystem current
        {
            get
            {
                if ((object)s_Current != null && s_Current != null && s_Current.isActiveAndEnabled)
                {
                    return s_Current;
                }
                EventSystem found = null;
                EventSystem[] all = Object.FindObjectsOfType<EventSystem>();
                if (all != null)
                {
                    foreach (EventSystem e in all)
                    {
                        if (e != null && e.isActiveAndEnabled)
                        {
                            found = e;
                        }
                    }
                }
                return found;
            }
            set { s_Current = value; }
        }

        public GameObject currentSelectedGameObject
        {
            get { return m_Selected != null ? m_Selected : null; }
        }

        public bool alreadySelecting
        {
            get { return m_Selecting; }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, null);
        }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            // Unity logs an error when a selection is already in progress and sends deselect and
            // select events. This stub returns silently and only stores the object.
            if (m_Selecting) return;
            m_Selecting = true;
            m_Selected = selected;
            m_Selecting = false;
        }

        /// <summary>
        /// Unity sorts all hits with one comparer (raycaster priorities, sorting layer and order,
        /// depth, distance). This stub only orders whole raycasters by canvas sortingOrder.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            GraphicRaycaster[] all = Object.FindObjectsOfType<GraphicRaycaster>();
            if (all == null) return;
            List<KeyValuePair<int, List<RaycastResult>>> batches = new List<KeyValuePair<int, List<RaycastResult>>>();
            foreach (GraphicRaycaster r in all)
            {
                if (r == null || !r.isActiveAndEnabled) continue;
                List<RaycastResult> part = new List<RaycastResult>();
                r.Raycast(eventData, part);
                Canvas c = r.GetComponent<Canvas>();
                batches.Add(new KeyValuePair<int, List<RaycastResult>>(c != null ? c.sortingOrder : 0, part));
            }
            // stable: higher sortingOrder first, otherwise in the order the raycasters were found
            List<KeyValuePair<int, List<RaycastResult>>> ordered = new List<KeyValuePair<int, List<RaycastResult>>>();
            foreach (var b in batches)
            {
                int at = ordered.Count;
                for (int i = 0; i < ordered.Count; i++)
                {
                    if (b.Key > ordered[i].Key)
                    {
                        at = i;
                        break;
                    }
                }
                ordered.Insert(at, b);
            }
            foreach (var b in ordered)
            {
                raycastResults.AddRange(b.Value);
            }
        }

        /// <summary>True when any raycast-target Graphic is under the mouse position.</summary>
        public bool IsPointerOverGameObject()
        {
            return IsPointerOverGameObject(-1);
        }

        /// <summary>
        /// The pointerId is ignored: this stub raycasts afresh at Input.mousePosition, whereas
        /// Unity asks the current input module about that pointer's last hover.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId)
        {
            Vector3 m = Input.mousePosition;
            PointerEventData data = new PointerEventData(this);
            data.position = new Vector2(m.x, m.y);
            List<RaycastResult> results = new List<RaycastResult>();
            RaycastAll(data, results);
            return results.Count > 0;
        }

        public override string ToString()
        {
            return "EventSystem (selected: " + (m_Selected != null ? m_Selected.name : "none") + ")";
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    /// <summary>
    /// Raycasts against the Graphics of its canvas: every enabled raycastTarget Graphic on an active object under this
    /// object (not under a nested canvas that has its own GraphicRaycaster, nor under a CanvasGroup that does not block
    /// raycasts) whose screen rectangle (RectTransform position as centre, sizeDelta * lossyScale) holds the pointer.
    /// Topmost first: the last drawn (later sibling, deeper child) comes first.
    /// </summary>
    public class GraphicRaycaster : BaseRaycaster
    {
        public override Camera eventCamera
        {
            get
            {
                Canvas c = GetComponent<Canvas>();
                if (c == null || c.renderMode == RenderMode.ScreenSpaceOverlay) return null;
                return c.worldCamera;
            }
        }

        public override int sortOrderPriority
        {
            // Unity returns the canvas sortingOrder only for a Screen Space Overlay canvas, and
            // int.MinValue otherwise. This stub returns it for any render mode.
            get
            {
                Canvas c = GetComponent<Canvas>();
                return c != null ? c.sortingOrder : 0;
            }
        }

        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            if (eventData == null || resultAppendList == null) return;
            Vector2 point = eventData.position;
            Canvas canvas = GetComponent<Canvas>();
            int sortingOrder = canvas != null ? canvas.sortingOrder : 0;

            List<Graphic> drawn = new List<Graphic>();
            Collect(transform, true, true, drawn);

            for (int i = drawn.Count - 1; i >= 0; i--)
            {
                Graphic g = drawn[i];
                RectTransform rt = g.rectTransform;
                if (rt == null || !rt.ScreenContains(point)) continue;
                RaycastResult r = new RaycastResult();
                r.gameObject = g.gameObject;
                r.module = this;
                r.distance = 0f;
                r.index = resultAppendList.Count;
                r.depth = i;
                r.sortingOrder = sortingOrder;
                r.screenPosition = point;
                r.worldPosition = rt.position;
                r.worldNormal = new Vector3(0f, 0f, -1f);
                resultAppendList.Add(r);
            }
        }

        // Depth-first in draw order: a parent before its children, siblings in order.
        void Collect(Transform t, bool isRoot, bool groupsAllow, List<Graphic> drawn)
        {
            GameObject go = t.gameObject;
            if (go == null || !go.activeInHierarchy) return;
            if (!isRoot)
            {
                Canvas nested = t.GetComponent<Canvas>();
                GraphicRaycaster own = t.GetComponent<GraphicRaycaster>();
                if (nested != null && own != null && own.isActiveAndEnabled) return;
            }

            bool allow = groupsAllow;
            CanvasGroup[] groups = t.GetComponents<CanvasGroup>();
            if (groups != null)
            {
                foreach (CanvasGroup g in groups)
                {
                    if (g == null || !g.enabled) continue;
                    if (g.ignoreParentGroups) allow = true;
                    if (!g.blocksRaycasts) allow = false;
                }
            }
            if (isRoot)
            {
                allow = allow && ParentGroupsAllow(t);
            }

            if (allow)
            {
                Graphic[] graphics = t.GetComponents<Graphic>();
                if (graphics != null)
                {
                    foreach (Graphic g in graphics)
                    {
                        if (g != null && g.isActiveAndEnabled && g.raycastTarget)
                        {
                            drawn.Add(g);
                        }
                    }
                }
            }

            int n = t.childCount;
            for (int i = 0; i < n; i++)
            {
                Collect(t.GetChild(i), false, allow, drawn);
            }
        }

        static bool ParentGroupsAllow(Transform t)
        {
            bool ignoredParents = false;
            CanvasGroup[] own = t.GetComponents<CanvasGroup>();
            if (own != null)
            {
                foreach (CanvasGroup g in own)
                {
                    if (g != null && g.enabled && g.ignoreParentGroups) ignoredParents = true;
                }
            }
            if (ignoredParents) return true;
            Transform p = t.parent;
            while (p != null)
            {
                CanvasGroup[] groups = p.GetComponents<CanvasGroup>();
                if (groups != null)
                {
                    foreach (CanvasGroup g in groups)
                    {
                        if (g == null || !g.enabled) continue;
                        if (!g.blocksRaycasts) return false;
                        if (g.ignoreParentGroups) return true;
                    }
                }
                p = p.parent;
            }
            return true;
        }
    }
}

// Stand-in for the Unity engine (UnityEngine): the Camera, as a projection from its transform onto the fixed-size screen. Nothing is rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A camera. Screen points are pixels of Screen.width x Screen.height; the viewport rect picks the part of the
    /// screen this camera covers. WorldToScreenPoint and ScreenPointToRay use the same plain perspective (or
    /// orthographic) projection from the camera's position along its forward axis.
    /// </summary>
    public class Camera : Behaviour
    {
        Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
        float m_Aspect = -1f;

        public Rect rect
        {
            get { return m_Rect; }
            set { m_Rect = value; }
        }

        public Rect pixelRect
        {
            get { return new Rect(m_Rect.x * Screen.width, m_Rect.y * Screen.height, m_Rect.width * Screen.width, m_Rect.height * Screen.height); }
            set
            {
                float w = Math.Max(1, Screen.width), h = Math.Max(1, Screen.height);
                m_Rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h);
            }
        }

        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture { get; set; }

        /// <summary>Width / height of the covered pixels unless set.</summary>
        public float aspect
        {
            get
            {
                if (m_Aspect > 0f) return m_Aspect;
                int h = pixelHeight;
                return h > 0 ? (float)pixelWidth / h : 1f;
            }
            set { m_Aspect = value; }
        }

        public int pixelWidth
        {
            get { return (int)Math.Round(m_Rect.width * Screen.width); }
        }

        public int pixelHeight
        {
            get { return (int)Math.Round(m_Rect.height * Screen.height); }
        }

        public int scaledPixelWidth
        {
            get { return pixelWidth; }
        }

        public int scaledPixelHeight
        {
            get { return pixelHeight; }
        }

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Live())
                {
                    if (c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        /// <summary>Enabled cameras on active objects.</summary>
        public static Camera[] allCameras
        {
            get { return Live().ToArray(); }
        }

        public static int allCamerasCount
        {
            get { return Live().Count; }
        }

        public static Camera current
        {
            // This always returns main. In Unity, Camera.current is the camera that is rendering
            // right now, which is null outside rendering callbacks.
            get { return main; }
        }

        static List<Camera> Live()
        {
            List<Camera> list = new List<Camera>();
            Camera[] all = Object.FindObjectsOfType<Camera>();
            if (all == null) return list;
            foreach (Camera c in all)
            {
                if (c != null && c.isActiveAndEnabled)
                {
                    list.Add(c);
                }
            }
            return list;
        }

        // --- projection -----------------------------------------------------------------------

        float TanHalfFov
        {
            get { return (float)Math.Tan(fieldOfView * 0.5 * Math.PI / 180.0); }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformDirection(position - transform.position);
            if (orthographic)
            {
                float halfH = orthographicSize;
                float halfW = orthographicSize * aspect;
                return new Vector3(0.5f + 0.5f * local.x / halfW, 0.5f + 0.5f * local.y / halfH, local.z);
            }
            float z = local.z;
            float d = Math.Abs(z) < 1e-6f ? 1e-6f : z;
            float t = TanHalfFov;
            return new Vector3(0.5f + 0.5f * local.x / (d * t * aspect), 0.5f + 0.5f * local.y / (d * t), z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect p = pixelRect;
            float w = p.width != 0f ? p.width : 1f;
            float h = p.height != 0f ? p.height : 1f;
            return new Vector3((position.x - p.x) / w, (position.y - p.y) / h, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }

        /// <summary>
        /// Rays start at the camera position (perspective) or in the plane through it
        /// (orthographic). Unity starts them on the near clip plane.
        /// </summary>
        public Ray ViewportPointToRay(Vector3 position)
        {
            float x = (position.x - 0.5f) * 2f;
            float y = (position.y - 0.5f) * 2f;
            if (orthographic)
            {
                Vector3 offset = new Vector3(x * orthographicSize * aspect, y * orthographicSize, 0f);
                return new Ray(transform.position + transform.TransformDirection(offset), transform.TransformDirection(new Vector3(0f, 0f, 1f)));
            }
            float t = TanHalfFov;
            Vector3 dir = new Vector3(x * t * aspect, y * t, 1f);
            return new Ray(transform.position, transform.TransformDirection(dir).normalized);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(ScreenToViewportPoint(position));
        }
    }
}

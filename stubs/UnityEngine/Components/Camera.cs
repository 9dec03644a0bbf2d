// Part of the Unity engine stand-in: UnityEngine.Camera; keeps its settings and computes screen/world mapping from its transform and Screen size.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private float m_Aspect = -1f;

        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public int cullingMask { get; set; } = -1;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        // Width over height of the camera's part of the screen, unless a script set it.
        public float aspect
        {
            get
            {
                if (m_Aspect > 0f) return m_Aspect;
                Rect p = pixelRect;
                return p.height > 0f ? p.width / p.height : 1f;
            }
            // In this stub, a value of 0 or less goes back to the computed ratio. In Unity,
            // ResetAspect does that, and this stub has no ResetAspect.
            set => m_Aspect = value;
        }

        public Rect pixelRect
        {
            get
            {
                Rect r = rect;
                float sw = Screen.width, sh = Screen.height;
                return new Rect(r.x * sw, r.y * sh, r.width * sw, r.height * sh);
            }
            set
            {
                float sw = Screen.width, sh = Screen.height;
                rect = new Rect(value.x / sw, value.y / sh, value.width / sw, value.height / sh);
            }
        }
        public int pixelWidth => (int)pixelRect.width;
        public float GetScreenHeight() => pixelRect.height;

        // The first enabled camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    var cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }

        // Half size of the view at the given distance in front of the camera.
        private Vector2 HalfExtent(float distance)
        {
            float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
            return new Vector2(h * aspect, h);
        }

        private Vector3 ToCameraSpace(Vector3 world)
        {
            var t = transform;
            return t == null ? world : Quaternion.Inverse(t.rotation) * (world - t.position);
        }

        private Vector3 FromCameraSpace(Vector3 local)
        {
            var t = transform;
            return t == null ? local : t.rotation * local + t.position;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = ToCameraSpace(position);
            Vector2 half = HalfExtent(c.z);
            float vx = half.x != 0f ? (c.x / half.x + 1f) * 0.5f : 0.5f;
            float vy = half.y != 0f ? (c.y / half.y + 1f) * 0.5f : 0.5f;
            return new Vector3(vx, vy, c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfExtent(position.z);
            var c = new Vector3((position.x * 2f - 1f) * half.x, (position.y * 2f - 1f) * half.y, position.z);
            return FromCameraSpace(c);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            Rect p = pixelRect;
            return new Vector3(p.x + v.x * p.width, p.y + v.y * p.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect p = pixelRect;
            float vx = p.width != 0f ? (position.x - p.x) / p.width : 0f;
            float vy = p.height != 0f ? (position.y - p.y) / p.height : 0f;
            return ViewportToWorldPoint(new Vector3(vx, vy, position.z));
        }
    }
}

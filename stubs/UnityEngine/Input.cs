// Plain stand-in for the Unity engine: Input set by the host, Camera geometry, the device camera's picture (WebCamTexture), Physics.Raycast against box colliders.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Gyroscope
    {
        internal Vector3 rate;

        public bool enabled { get; set; }

        public Vector3 rotationRateUnbiased
        {
            get { return enabled ? rate : Vector3.zero; }
        }
    }

    public static class Input
    {
        static bool held, pressed, released, fresh;

        static Input()
        {
            Engine.FrameStarted += () =>
            {
                if (fresh)
                {
                    fresh = false;
                }
                else
                {
                    pressed = released = false;
                }
            };
            Engine.OnReset += () =>
            {
                held = pressed = released = fresh = false;
                touchCount = 0;
                mousePosition = Vector3.zero;
                gyro = new Gyroscope();
            };
        }

        public static int touchCount { get; private set; }
        public static Vector3 mousePosition { get; private set; }
        public static Gyroscope gyro { get; private set; } = new Gyroscope();

        public static bool GetMouseButton(int button)
        {
            // Only the left button (0) is tracked; unlike Unity, which also reports buttons 1 and
            // 2, any other button always gives false here.
            return button == 0 && held;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && pressed;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && released;
        }

        public static void SetTouchCount(int count)
        {
            touchCount = count;
        }

        public static void SetMouse(bool down, Vector3 position)
        {
            mousePosition = position;
            if (down != held)
            {
                held = down;
                pressed |= down;
                released |= !down;
                fresh = true;
            }
        }

        public static void MoveMouse(Vector3 position)
        {
            mousePosition = position;
        }

        public static void SetGyro(Vector3 rotationRate)
        {
            gyro.rate = rotationRate;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public RenderTexture targetTexture;

        public static Camera main
        {
            get
            {
                Camera[] cameras = FindObjectsOfType<Camera>().Where(c => c.isActiveAndEnabled).ToArray();
                // Falls back to any active camera when none is tagged MainCamera, whereas Unity
                // returns null in that case.
                return cameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera") ?? cameras.FirstOrDefault();
            }
        }

        /// <summary>
        /// Draws nothing, unlike Unity, which renders into targetTexture or onto the screen.
        /// </summary>
        public void Render()
        {
        }

        Vector3 View(Vector3 screen)
        {
            float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3((screen.x / Screen.width * 2f - 1f) * tan * aspect, (screen.y / Screen.height * 2f - 1f) * tan, 1f);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // The ray starts at the camera's own position, while Unity starts it on the near clip
            // plane.
            return new Ray(transform.position, (transform.rotation * View(position)).normalized);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * (View(position) * position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3((local.x / (local.z * tan * aspect) + 1f) * 0.5f * Screen.width, (local.y / (local.z * tan) + 1f) * 0.5f * Screen.height, local.z);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        /// <summary>
        /// A plain Collider never reports a hit, so only BoxCollider can be struck; Unity tests
        /// every collider shape.
        /// </summary>
        internal virtual bool Cast(Ray ray, out float distance)
        {
            distance = 0f;
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override bool Cast(Ray ray, out float distance)
        {
            Vector3 origin = transform.InverseTransformPoint(ray.origin);
            Vector3 dir = transform.InverseTransformPoint(ray.origin + ray.direction) - origin;
            float near = 0f, far = float.PositiveInfinity;
            distance = 0f;
            for (int i = 0; i < 3; i++)
            {
                float lo = center[i] - size[i] * 0.5f, hi = center[i] + size[i] * 0.5f;
                if (Mathf.Abs(dir[i]) < 1e-9f)
                {
                    if (origin[i] < lo || origin[i] > hi)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo - origin[i]) / dir[i], t2 = (hi - origin[i]) / dir[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            distance = near;
            // A ray that starts inside the box hits it at distance 0, while Unity's raycast does
            // not detect a collider it starts inside.
            return near <= far;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            bool hit = false;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Cast(ray, out float d) && d <= maxDistance && (!hit || d < hitInfo.distance))
                {
                    hit = true;
                    hitInfo = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = c };
                }
            }
            return hit;
        }
    }

    public struct WebCamDevice
    {
        public string name { get; internal set; }
        public bool isFrontFacing { get; internal set; }
    }

    public class WebCamTexture : Texture
    {
        public static Texture2D Picture;

        static WebCamTexture()
        {
            Engine.OnReset += () => Picture = null;
        }

        public static WebCamDevice[] devices
        {
            // Always the same single device, whatever cameras exist; Unity lists the real ones.
            get { return new[] { new WebCamDevice { name = "Camera 0" } }; }
        }

        public string deviceName { get; set; }
        public bool isPlaying { get; private set; }

        Texture2D Frame
        {
            get { return isPlaying ? Picture : null; }
        }

        public override int width
        {
            get { return Frame != null ? Frame.width : base.width; }
        }

        public override int height
        {
            get { return Frame != null ? Frame.height : base.height; }
        }

        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
        {
            this.deviceName = deviceName;
            width = requestedWidth;
            height = requestedHeight;
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public Color32[] GetPixels32()
        {
            return Frame != null ? Frame.GetPixels32() : new Color32[width * height];
        }
    }
}

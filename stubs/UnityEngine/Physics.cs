// Stand-in for Unity's UnityEngine (Camera projection, Colliders and Physics raycasts against their bounds), written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float orthographicSize = 5f;
        public bool orthographic;
        public float depth;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        public bool isOrthoGraphic
        {
            get { return orthographic; }
        }

        public float aspect
        {
            get { return pixelHeight > 0f ? pixelWidth / pixelHeight : 1f; }
        }

        public Rect pixelRect
        {
            get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
        }

        public float pixelWidth
        {
            get { return rect.width * Screen.width; }
        }

        public float pixelHeight
        {
            get { return rect.height * Screen.height; }
        }

        public static Camera main
        {
            get
            {
                foreach (Object o in Scene.FindObjects(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.gameObject.tag == "MainCamera")
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        // Half extents of the view at distance 1 (perspective) or of the view (orthographic).
        private Vector2 HalfExtents(float distance)
        {
            if (orthographic)
            {
                return new Vector2(orthographicSize * aspect, orthographicSize);
            }
            float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
            return new Vector2(tan * aspect, tan);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            Vector2 half = HalfExtents(orthographic ? 1f : local.z);
            if (half.x == 0f || half.y == 0f)
            {
                return new Vector3(0.5f, 0.5f, local.z);
            }
            return new Vector3(local.x / half.x * 0.5f + 0.5f, local.y / half.y * 0.5f + 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfExtents(orthographic ? 1f : position.z);
            Vector3 local = new Vector3((position.x * 2f - 1f) * half.x, (position.y * 2f - 1f) * half.y, position.z);
            Transform t = transform;
            return t.position + t.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return ViewportToScreenPoint(v);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.width == 0f ? 0f : (position.x - r.x) / r.width, r.height == 0f ? 0f : (position.y - r.y) / r.height, position.z);
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            if (orthographic)
            {
                return new Ray(near, transform.forward);
            }
            return new Ray(near, near - transform.position);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(ScreenToViewportPoint(position));
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;

        // World axis-aligned bounds; a plain Collider counts as a unit box.
        public virtual Bounds bounds
        {
            get { return BoxBounds(Vector3.zero, Vector3.one); }
        }

        protected Bounds BoxBounds(Vector3 center, Vector3 size)
        {
            Transform t = transform;
            Vector3 h = size * 0.5f;
            Bounds b = new Bounds(t.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
                b.Encapsulate(t.TransformPoint(corner));
            }
            return b;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get { return BoxBounds(center, size); }
        }
    }

    public struct RaycastHit
    {
        private Collider hitCollider;
        private float hitDistance;

        internal RaycastHit(Collider collider, float distance)
        {
            hitCollider = collider;
            hitDistance = distance;
        }

        public Collider collider { get { return hitCollider; } }
        public float distance { get { return hitDistance; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        // The nearest collider on a raycast layer whose bounds the ray meets within the distance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Object o in Scene.FindObjects(typeof(Collider)))
            {
                Collider c = (Collider)o;
                float d;
                // The ray is tested against the collider's world axis-aligned bounds, so a rotated
                // box is hit anywhere inside its larger enclosing box, whereas Unity tests the
                // collider's actual shape.
                if (((1 << c.gameObject.layer) & DefaultRaycastLayers) != 0 && c.bounds.IntersectRay(ray, out d) && d <= distance && (!found || d < hitInfo.distance))
                {
                    hitInfo = new RaycastHit(c, d);
                    found = true;
                }
            }
            return found;
        }
    }
}

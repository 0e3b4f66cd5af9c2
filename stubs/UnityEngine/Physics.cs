// Part of the stand-in for the Unity engine: rays against the boxes of the active box colliders.
namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        // The nearest box of an active, enabled BoxCollider on a layer of the mask; a ray starting
        // inside a box does not hit it.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            direction = direction.normalized;
            foreach (BoxCollider box in Object.FindObjectsOfType(typeof(BoxCollider)))
            {
                if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0)
                {
                    continue;
                }
                // In the box's own space the ray keeps its length measure, so the distance is the same.
                Transform t = box.transform;
                Vector3 o = t.InverseTransformPoint(origin) - box.center;
                Vector3 d = t.InverseTransformPoint(origin + direction) - t.InverseTransformPoint(origin);
                float near = 0f, far = maxDistance;
                Slab(o.x, d.x, box.size.x * 0.5f, ref near, ref far);
                Slab(o.y, d.y, box.size.y * 0.5f, ref near, ref far);
                Slab(o.z, d.z, box.size.z * 0.5f, ref near, ref far);
                if (near > 0f && near <= far && (hitInfo.collider == null || near < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = box, point = origin + direction * near, distance = near };
                }
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        // Narrows [near, far] to where the ray is between the two faces of one axis.
        static void Slab(float origin, float direction, float half, ref float near, ref float far)
        {
            if (direction == 0f)
            {
                if (Mathf.Abs(origin) > half)
                {
                    far = -1f;
                }
                return;
            }
            float a = (-half - origin) / direction, b = (half - origin) / direction;
            near = Mathf.Max(near, Mathf.Min(a, b));
            far = Mathf.Min(far, Mathf.Max(a, b));
        }
    }
}

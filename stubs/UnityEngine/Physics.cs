// Stand-in for Unity's physics queries: sphere colliders and the nearest hit of a ray.
namespace UnityEngine
{
    public class Collider : Behaviour
    {
        /// <summary>
        /// Distance along the ray to the shape, or a negative value for a miss.
        /// </summary>
        internal virtual float Intersect(Ray ray)
        {
            return -1;
        }
    }

    /// <summary>
    /// A sphere around a local centre, placed and scaled through its transform.
    /// </summary>
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override float Intersect(Ray ray)
        {
            Vector3 scale = transform.lossyScale;
            float worldRadius = radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
            Vector3 offset = ray.origin - transform.TransformPoint(center);
            float b = Vector3.Dot(offset, ray.direction);
            float discriminant = b * b - (Vector3.Dot(offset, offset) - worldRadius * worldRadius);
            if (discriminant < 0) return -1;
            float root = Mathf.Sqrt(discriminant);
            return -b - root >= 0 ? -b - root : -b + root;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest hit among the enabled colliders of active objects.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            foreach (var collider in Object.FindObjectsOfType<Collider>())
            {
                if (!collider.enabled) continue;
                float distance = collider.Intersect(ray);
                if (distance < 0 || (hitInfo.collider != null && distance >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { collider = collider, distance = distance };
            }
            return hitInfo.collider != null;
        }
    }
}

// Part of the stand-in for the Unity engine: one contact of a Collision.
namespace UnityEngine
{
    public struct ContactPoint
    {
        Vector3 m_Point;
        Vector3 m_Normal;
        Collider m_ThisCollider;
        /// <summary>
        /// This stub stores the other collider but has no otherCollider getter, unlike Unity.
        /// </summary>
        Collider m_OtherCollider;

        public ContactPoint(Vector3 point, Vector3 normal)
            : this(point, normal, null, null)
        {
        }

        public ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider)
        {
            m_Point = point;
            m_Normal = normal;
            m_ThisCollider = thisCollider;
            m_OtherCollider = otherCollider;
        }

        public Vector3 point { get { return m_Point; } }
        public Vector3 normal { get { return m_Normal; } }

        public Collider thisCollider { get { return m_ThisCollider; } }
    }
}

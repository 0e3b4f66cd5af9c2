// Part of the stand-in for the Unity engine: a collision that the host builds and sends as
// OnCollisionEnter/OnCollisionExit; it describes the other object.
namespace UnityEngine
{
    public class Collision
    {
        readonly GameObject m_Other;
        readonly ContactPoint[] m_Contacts;
        readonly Vector3 m_RelativeVelocity;

        public Collision(GameObject other)
            : this(other, null)
        {
        }

        public Collision(GameObject other, ContactPoint[] contacts)
            : this(other, contacts, Vector3.zero)
        {
        }

        public Collision(GameObject other, ContactPoint[] contacts, Vector3 relativeVelocity)
        {
            m_Other = other;
            m_Contacts = contacts ?? new ContactPoint[0];
            m_RelativeVelocity = relativeVelocity;
        }

        public GameObject gameObject { get { return m_Other; } }
        public Transform transform { get { return m_Other != null ? m_Other.transform : null; } }
        public Collider collider { get { return m_Other != null ? m_Other.GetComponent<Collider>() : null; } }
        public ContactPoint[] contacts { get { return m_Contacts; } }
    }
}

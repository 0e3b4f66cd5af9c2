// Part of the stand-in for the Unity engine: what an Animator layer is playing.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        string m_Name;
        float m_NormalizedTime;
        float m_Length;

        internal AnimatorStateInfo(string name, float normalizedTime, float length)
        {
            m_Name = name;
            m_NormalizedTime = normalizedTime;
            m_Length = length;
        }

        public float normalizedTime { get { return m_NormalizedTime; } }
        public float length { get { return m_Length; } }

        public bool IsName(string name)
        {
            return m_Name != null && (m_Name == name || m_Name.EndsWith("." + name));
        }
    }
}

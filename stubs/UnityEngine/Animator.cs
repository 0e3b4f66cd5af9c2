// Part of the stand-in for the Unity engine: an animator with no state graph; it keeps its parameters
// (a trigger reads as a bool until reset) and the state named by Play, whose time runs with Time.time.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public bool applyRootMotion;
        public float speed = 1f;

        readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        string m_State;
        float m_StateStart;
        float m_StateLength = 1f;

        public void SetTrigger(string name) { m_Bools[name] = true; }
        public void SetBool(string name, bool value) { m_Bools[name] = value; }
        public void SetFloat(string name, float value) { m_Floats[name] = value; }

        public bool GetBool(string name)
        {
            bool value;
            return m_Bools.TryGetValue(name, out value) && value;
        }

        public float GetFloat(string name)
        {
            float value;
            return m_Floats.TryGetValue(name, out value) ? value : 0f;
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_State = stateName;
            m_StateStart = Time.time - normalizedTime * m_StateLength / (speed != 0f ? speed : 1f);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (m_State == null)
            {
                return new AnimatorStateInfo(null, 0f, m_StateLength);
            }
            return new AnimatorStateInfo(m_State, (Time.time - m_StateStart) * speed / m_StateLength, m_StateLength);
        }
    }
}

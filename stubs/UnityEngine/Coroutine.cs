// Part of the stand-in for the Unity engine: a running coroutine; the frame loop resumes it when what it
// yielded is over (null: next frame; WaitForSeconds: scaled time; CustomYieldInstruction: keepWaiting false;
// a Coroutine or IEnumerator: when it ends; WaitForEndOfFrame: after LateUpdate).
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly string m_MethodName;
        internal bool m_Done;
        object m_Wait;
        int m_WaitFrame;
        double m_WaitUntil;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_MethodName = methodName;
        }

        internal bool waitsForEndOfFrame { get { return m_Wait is WaitForEndOfFrame; } }
        internal bool waitsForCoroutine { get { return m_Wait is Coroutine; } }

        // Whether what it yielded is over (checked in the coroutine step of a later frame).
        internal bool Ready
        {
            get
            {
                Coroutine nested = m_Wait as Coroutine;
                if (nested != null)
                {
                    return nested.m_Done;
                }
                if (Time.frameCount <= m_WaitFrame || m_Wait is WaitForEndOfFrame)
                {
                    return false;
                }
                if (m_Wait is WaitForSeconds)
                {
                    return Time.s_Time >= m_WaitUntil;
                }
                CustomYieldInstruction custom = m_Wait as CustomYieldInstruction;
                if (custom != null)
                {
                    return !custom.keepWaiting;
                }
                return true;
            }
        }

        // Runs the body up to its next yield.
        internal void Resume()
        {
            object yielded;
            try
            {
                if (!m_Routine.MoveNext())
                {
                    m_Done = true;
                    return;
                }
                yielded = m_Routine.Current;
            }
            catch (System.Exception e)
            {
                m_Done = true;
                Debug.LogException(e);
                return;
            }
            m_WaitFrame = Time.frameCount;
            WaitForSeconds seconds = yielded as WaitForSeconds;
            if (seconds != null)
            {
                m_WaitUntil = Time.s_Time + seconds.m_Seconds;
            }
            IEnumerator nested = yielded as IEnumerator;
            if (nested != null && !(yielded is CustomYieldInstruction))
            {
                yielded = m_Owner.StartCoroutine(nested);
            }
            m_Wait = yielded;
        }
    }
}

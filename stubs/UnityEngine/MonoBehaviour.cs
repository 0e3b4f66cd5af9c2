// Part of the stand-in for the Unity engine: the base of scripts (messages, coroutines, Invoke).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        // OnEnable was sent and OnDisable not yet.
        internal bool m_OnEnableSent;

        // This script's object became active (or the script was added to an active object).
        internal void Activate()
        {
            if (m_Destroyed || !m_GameObject.activeInHierarchy)
            {
                return;
            }
            if (!m_Awoken)
            {
                m_Awoken = true;
                Messages.Send(this, "Awake", null);
            }
            Refresh();
        }

        // Sends OnEnable or OnDisable when the enabled-and-active state differs from the one last sent.
        internal void Refresh()
        {
            bool live = m_Awoken && !m_Destroyed && m_Enabled && m_GameObject.activeInHierarchy;
            if (live == m_OnEnableSent)
            {
                return;
            }
            m_OnEnableSent = live;
            Messages.Send(this, live ? "OnEnable" : "OnDisable", null);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // Runs the body at once up to its first yield; the frame loop resumes it.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = Messages.Find(GetType(), methodName, value);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { value });
            return StartCoroutine(routine, methodName);
        }

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (m_Destroyed || m_GameObject.m_IsAsset || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine, methodName);
            EngineLoop.s_Coroutines.Add(coroutine);
            coroutine.Resume();
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            EngineLoop.StopCoroutines(this, routine, null);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.m_Done = true;
            }
        }

        public void StopCoroutine(string methodName)
        {
            EngineLoop.StopCoroutines(this, null, methodName);
        }

        // Calls the method (private too) after time seconds of scaled time.
        public void Invoke(string methodName, float time)
        {
            EngineLoop.s_Invokes.Add(new EngineLoop.InvokeTimer(this, methodName, time, -1f));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.s_Invokes.Add(new EngineLoop.InvokeTimer(this, methodName, time, repeatRate));
        }

        public void CancelInvoke()
        {
            EngineLoop.s_Invokes.RemoveAll(t => ReferenceEquals(t.m_Owner, this));
        }

        public void CancelInvoke(string methodName)
        {
            EngineLoop.s_Invokes.RemoveAll(t => ReferenceEquals(t.m_Owner, this) && t.m_Method == methodName);
        }
    }
}

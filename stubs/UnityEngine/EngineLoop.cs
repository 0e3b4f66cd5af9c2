// Part of the stand-in for the Unity engine: the frame loop that the host and the tests drive (Unity's player
// loop): a fixed simulated step per frame, not the wall clock.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineLoop
    {
        // The simulated length of a frame (unscaled).
        public static float FrameTime = 1f / 30f;

        /// <summary>
        /// After ten FixedUpdates in one frame, fixed time jumps to the frame's end and the
        /// remaining steps are dropped. A 1 s frame with a 0.02 s fixed step gives ten calls here,
        /// not fifty. Unity limits catch-up with Time.maximumDeltaTime rather than a count.
        /// </summary>
        const int MaxFixedUpdatesPerFrame = 10;

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<InvokeTimer> s_Invokes = new List<InvokeTimer>();
        static readonly List<Object> s_DestroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, double>> s_DelayedDestroys = new List<KeyValuePair<Object, double>>();
        static bool s_InStep;
        static bool s_Quit;
        static bool s_QuitSent;

        internal sealed class InvokeTimer
        {
            internal readonly MonoBehaviour m_Owner;
            internal readonly string m_Method;
            internal readonly float m_Rate;
            internal double m_Time;

            internal InvokeTimer(MonoBehaviour owner, string method, float time, float rate)
            {
                m_Owner = owner;
                m_Method = method;
                m_Time = Time.s_Time + time;
                m_Rate = rate;
            }
        }

        // Destroys every object now (OnDisable/OnDestroy are sent), clears the loop, Time and Input, and the quit flag.
        public static void Reset()
        {
            for (int pass = 0; pass < 3 && s_Objects.Count > 0; pass++)
            {
                foreach (GameObject go in s_Objects.ToArray())
                {
                    if (go.transform.parent == null)
                    {
                        DestroyNow(go);
                    }
                }
                s_Objects.RemoveAll(go => go.m_Destroyed);
            }
            foreach (GameObject go in s_Objects)
            {
                go.m_Destroyed = true;
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_DestroyQueue.Clear();
            s_DelayedDestroys.Clear();
            s_InStep = false;
            s_Quit = false;
            s_QuitSent = false;
            Time.Reset();
            Input.Reset();
        }

        // One frame: Start of new scripts, FixedUpdate, Update, coroutines, Invoke timers, LateUpdate, coroutines
        // waiting for the end of the frame, then this frame's destroys; then time advances.
        public static void Step()
        {
            s_Objects.RemoveAll(go => go.m_Destroyed);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_InStep = true;
            try
            {
                Input.BeginFrame();
                RunStarts();
                RunFixedUpdates();
                CallAll("Update");
                RunCoroutines(false);
                RunInvokes();
                CallAll("LateUpdate");
                RunCoroutines(true);
                RunDestroys();
            }
            finally
            {
                s_InStep = false;
                Time.s_InFixedUpdate = false;
            }
            Time.s_Time += Time.deltaTime;
            Time.s_UnscaledTime += FrameTime;
            Time.s_FrameCount++;
            if (s_Quit && !s_QuitSent)
            {
                SendQuit();
            }
        }

        // Stops early if the game quits.
        public static void RunFrames(int n)
        {
            for (int i = 0; i < n && !s_Quit; i++)
            {
                Step();
            }
        }

        // True if done() became true within maxFrames frames (stops early if the game quits).
        public static bool RunUntil(Func<bool> done, int maxFrames)
        {
            if (done())
            {
                return true;
            }
            for (int i = 0; i < maxFrames && !s_Quit; i++)
            {
                Step();
                if (done())
                {
                    return true;
                }
            }
            return false;
        }

        // True if Application.Quit was called within maxFrames frames.
        public static bool RunUntilQuit(int maxFrames)
        {
            for (int i = 0; i < maxFrames && !s_Quit; i++)
            {
                Step();
            }
            return s_Quit;
        }

        internal static void RequestQuit()
        {
            s_Quit = true;
            if (!s_InStep && !s_QuitSent)
            {
                SendQuit();
            }
        }

        /// <summary>
        /// This stub sends only OnApplicationQuit, and the objects stay alive with the loop simply
        /// no longer stepping. Unity also tears down the scene on quit, so its scripts get
        /// OnDisable and OnDestroy as well.
        /// </summary>
        static void SendQuit()
        {
            s_QuitSent = true;
            foreach (MonoBehaviour behaviour in s_Behaviours.ToArray())
            {
                if (!behaviour.m_Destroyed)
                {
                    Messages.Send(behaviour, "OnApplicationQuit", null);
                }
            }
        }

        internal static void Register(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                s_Behaviours.Add(behaviour);
            }
        }

        static bool IsLive(MonoBehaviour behaviour)
        {
            return !behaviour.m_Destroyed && behaviour.m_Enabled && behaviour.m_GameObject.activeInHierarchy;
        }

        // Start before the first Update of each script that is enabled on an active object (scripts added by a
        // Start get theirs in the same frame).
        static void RunStarts()
        {
            bool started = true;
            for (int pass = 0; pass < 100 && started; pass++)
            {
                started = false;
                foreach (MonoBehaviour behaviour in s_Behaviours.ToArray())
                {
                    if (!behaviour.m_Started && behaviour.m_Awoken && IsLive(behaviour))
                    {
                        behaviour.m_Started = true;
                        started = true;
                        Messages.Send(behaviour, "Start", null);
                    }
                }
            }
        }

        // As many FixedUpdates as fixed steps begin within this frame's scaled time.
        static void RunFixedUpdates()
        {
            double end = Time.s_Time + Time.deltaTime;
            float step = Time.fixedDeltaTime;
            Time.s_InFixedUpdate = true;
            int count = 0;
            while (step > 0f && Time.s_FixedTime < end && count < MaxFixedUpdatesPerFrame)
            {
                CallAll("FixedUpdate");
                Time.s_FixedTime += step;
                count++;
            }
            if (Time.s_FixedTime < end)
            {
                Time.s_FixedTime = end;
            }
            Time.s_InFixedUpdate = false;
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour behaviour in s_Behaviours.ToArray())
            {
                if (behaviour.m_Started && IsLive(behaviour))
                {
                    Messages.Send(behaviour, message, null);
                }
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            Coroutine[] running = s_Coroutines.ToArray();
            foreach (Coroutine coroutine in running)
            {
                if (Alive(coroutine) && (endOfFrame ? coroutine.waitsForEndOfFrame : coroutine.Ready))
                {
                    coroutine.Resume();
                }
            }
            // Ones waiting for a coroutine that ended in this pass go on in the same frame.
            bool resumed = !endOfFrame;
            for (int pass = 0; pass < 100 && resumed; pass++)
            {
                resumed = false;
                foreach (Coroutine coroutine in running)
                {
                    if (Alive(coroutine) && coroutine.waitsForCoroutine && coroutine.Ready)
                    {
                        coroutine.Resume();
                        resumed = true;
                    }
                }
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        // A coroutine stops with its script's object being destroyed or deactivated.
        static bool Alive(Coroutine coroutine)
        {
            if (!coroutine.m_Done && (coroutine.m_Owner.m_Destroyed || !coroutine.m_Owner.m_GameObject.activeInHierarchy))
            {
                coroutine.m_Done = true;
            }
            return !coroutine.m_Done;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            foreach (Coroutine coroutine in s_Coroutines)
            {
                if (ReferenceEquals(coroutine.m_Owner, owner) && (routine == null || coroutine.m_Routine == routine)
                    && (methodName == null || coroutine.m_MethodName == methodName))
                {
                    coroutine.m_Done = true;
                }
            }
        }

        static void RunInvokes()
        {
            foreach (InvokeTimer timer in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(timer))
                {
                    continue;
                }
                if (timer.m_Owner.m_Destroyed)
                {
                    s_Invokes.Remove(timer);
                    continue;
                }
                if (Time.s_Time < timer.m_Time)
                {
                    continue;
                }
                if (timer.m_Rate > 0f)
                {
                    timer.m_Time += timer.m_Rate;
                }
                else
                {
                    s_Invokes.Remove(timer);
                }
                if (!Messages.Send(timer.m_Owner, timer.m_Method, null))
                {
                    Debug.LogError("Trying to Invoke method: " + timer.m_Owner.GetType().Name + "." + timer.m_Method + " couldn't be called.");
                }
            }
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            if (t > 0f)
            {
                s_DelayedDestroys.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + t));
            }
            else if (!s_DestroyQueue.Contains(obj))
            {
                s_DestroyQueue.Add(obj);
            }
        }

        static void RunDestroys()
        {
            for (int i = s_DelayedDestroys.Count - 1; i >= 0; i--)
            {
                if (Time.s_Time >= s_DelayedDestroys[i].Value)
                {
                    QueueDestroy(s_DelayedDestroys[i].Key, 0f);
                    s_DelayedDestroys.RemoveAt(i);
                }
            }
            for (int pass = 0; pass < 100 && s_DestroyQueue.Count > 0; pass++)
            {
                Object[] queued = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (Object obj in queued)
                {
                    DestroyNow(obj);
                }
            }
        }

        // OnDisable then OnDestroy to the scripts (of the whole hierarchy for a GameObject), then it equals null.
        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> tree = new List<GameObject>();
                CollectTree(go, tree);
                foreach (GameObject node in tree)
                {
                    foreach (Component component in node.m_Components.ToArray())
                    {
                        Disable(component as MonoBehaviour);
                    }
                }
                foreach (GameObject node in tree)
                {
                    foreach (Component component in node.m_Components.ToArray())
                    {
                        SendDestroy(component as MonoBehaviour);
                    }
                }
                Transform parent = go.transform.m_Parent;
                if ((object)parent != null)
                {
                    parent.m_Children.Remove(go.transform);
                    go.transform.m_Parent = null;
                }
                foreach (GameObject node in tree)
                {
                    foreach (Component component in node.m_Components)
                    {
                        component.m_Destroyed = true;
                    }
                    node.m_Destroyed = true;
                }
                return;
            }
            Component target = obj as Component;
            if (target != null)
            {
                if (target is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + target.name + "'. Destroy the GameObject instead.");
                    return;
                }
                MonoBehaviour behaviour = target as MonoBehaviour;
                Disable(behaviour);
                SendDestroy(behaviour);
                target.m_GameObject.m_Components.Remove(target);
                target.m_Destroyed = true;
                return;
            }
            obj.m_Destroyed = true;
        }

        static void CollectTree(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform.m_Children)
            {
                CollectTree(child.gameObject, tree);
            }
        }

        static void Disable(MonoBehaviour behaviour)
        {
            if (behaviour != null && behaviour.m_OnEnableSent)
            {
                behaviour.m_OnEnableSent = false;
                Messages.Send(behaviour, "OnDisable", null);
            }
        }

        static void SendDestroy(MonoBehaviour behaviour)
        {
            if (behaviour != null && behaviour.m_Awoken && !behaviour.m_Destroyed)
            {
                Messages.Send(behaviour, "OnDestroy", null);
            }
        }
    }
}

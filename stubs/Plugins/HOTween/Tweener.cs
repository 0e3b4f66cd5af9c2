// Stand-in for HOTween (third-party tween library): Tweener, one running tween of a target's properties.
using System;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    public class Tweener
    {
        class Channel
        {
            public PropertyInfo property;
            public FieldInfo field;
            public Type type;
            public float[] from;
            public float[] to;
        }

        readonly object m_Target;
        readonly float m_Duration;
        readonly TweenParms m_Parms;
        Channel[] m_Channels;
        float m_Elapsed;
        bool m_Killed;

        public bool isPaused { get; private set; }
        public bool isComplete { get; private set; }

        internal Tweener(object target, float duration, TweenParms parms)
        {
            m_Target = target;
            m_Duration = duration;
            m_Parms = parms;
            PluginRunner.Add(Step);
        }

        public void Play()
        {
            isPaused = false;
        }

        public void Pause()
        {
            isPaused = true;
        }

        public void Kill()
        {
            m_Killed = true;
        }

        /// <summary>
        /// Puts the values back where the tween first started them from and plays again, delay
        /// included. A killed tween stays killed.
        /// </summary>
        public void Restart()
        {
            if (m_Killed)
            {
                return;
            }
            if (m_Channels != null)
            {
                Apply(0f);
            }
            m_Elapsed = 0f;
            isComplete = false;
            isPaused = false;
        }

        bool Step()
        {
            UnityEngine.Object unityTarget = m_Target as UnityEngine.Object;
            if (m_Killed || m_Target == null || (!ReferenceEquals(unityTarget, null) && unityTarget == null))
            {
                return false;
            }
            if (isPaused || isComplete)
            {
                return true;
            }
            m_Elapsed += Time.deltaTime;
            float t = m_Elapsed - m_Parms.delay;
            if (t < 0f)
            {
                return true;
            }
            if (m_Channels == null)
            {
                Startup();
            }

            int loops = m_Parms.loops == 0 ? 1 : m_Parms.loops;
            bool done = m_Duration <= 0f || (loops > 0 && t >= m_Duration * loops);
            int loop = done ? loops - 1 : (int)(t / m_Duration);
            float pos = done ? 1f : t / m_Duration - loop;
            if (m_Parms.loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                pos = 1f - pos;
            }
            Apply(Ease(pos));

            if (done)
            {
                isComplete = true;
                if (m_Parms.onComplete != null)
                {
                    m_Parms.onComplete();
                }
                if (m_Parms.autoKill)
                {
                    m_Killed = true;
                    return false;
                }
            }
            return true;
        }

        // Start values are read once, when the tween first runs.
        void Startup()
        {
            Type type = m_Target.GetType();
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            m_Channels = new Channel[m_Parms.props.Count];
            for (int i = 0; i < m_Channels.Length; i++)
            {
                TweenParms.PropParm p = m_Parms.props[i];
                Channel c = new Channel();
                c.property = type.GetProperty(p.name, flags);
                if (c.property == null)
                {
                    c.field = type.GetField(p.name, flags);
                    if (c.field == null)
                    {
                        Debug.LogWarning("HOTween: " + type.Name + " has no property or field " + p.name);
                        continue;
                    }
                }
                c.type = c.property != null ? c.property.PropertyType : c.field.FieldType;
                c.from = ToFloats(c.property != null ? c.property.GetValue(m_Target, null) : c.field.GetValue(m_Target));
                c.to = ToFloats(p.endValue);
                Array.Resize(ref c.to, c.from.Length);
                if (p.isRelative)
                {
                    for (int k = 0; k < c.to.Length; k++)
                    {
                        c.to[k] += c.from[k];
                    }
                }
                m_Channels[i] = c;
            }
        }

        void Apply(float f)
        {
            foreach (Channel c in m_Channels)
            {
                if (c == null)
                {
                    continue;
                }
                float[] v = new float[c.from.Length];
                for (int k = 0; k < v.Length; k++)
                {
                    v[k] = c.from[k] + (c.to[k] - c.from[k]) * f;
                }
                object value = FromFloats(v, c.type);
                if (c.property != null)
                {
                    c.property.SetValue(m_Target, value, null);
                }
                else
                {
                    c.field.SetValue(m_Target, value);
                }
            }
        }

        /// <summary>
        /// Only four ease types are handled here and all others move linearly, unlike HOTween,
        /// which computes each of its ease types.
        /// </summary>
        float Ease(float t)
        {
            switch (m_Parms.easeType)
            {
                case EaseType.EaseInSine: return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
                case EaseType.EaseOutQuad: return t * (2f - t);
                case EaseType.EaseInCubic: return t * t * t;
                case EaseType.EaseOutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
            }
            return t;
        }

        /// <summary>
        /// Only Vector3, Vector2, Color and numbers work here; other types throw in
        /// Convert.ToSingle, while HOTween tweens types such as Quaternion and Rect through
        /// plugins.
        /// </summary>
        static float[] ToFloats(object v)
        {
            if (v is Vector3)
            {
                Vector3 vector3 = (Vector3)v;
                return new float[] { vector3.x, vector3.y, vector3.z };
            }
            if (v is Vector2)
            {
                Vector2 vector2 = (Vector2)v;
                return new float[] { vector2.x, vector2.y };
            }
            if (v is Color)
            {
                Color color = (Color)v;
                return new float[] { color.r, color.g, color.b, color.a };
            }
            return new float[] { Convert.ToSingle(v) };
        }

        static object FromFloats(float[] v, Type type)
        {
            if (type == typeof(Vector3)) return new Vector3(v[0], v[1], v[2]);
            if (type == typeof(Vector2)) return new Vector2(v[0], v[1]);
            if (type == typeof(Color)) return new Color(v[0], v[1], v[2], v[3]);
            if (type == typeof(int)) return (int)Math.Round(v[0]);
            return Convert.ChangeType(v[0], type);
        }
    }
}

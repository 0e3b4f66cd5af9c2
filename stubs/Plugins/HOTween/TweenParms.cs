// Stand-in for HOTween (third-party tween library): TweenParms, the chained settings of a tween.
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
    public class TweenParms
    {
        internal class PropParm
        {
            public string name;
            public object endValue;
            public bool isRelative;
        }

        internal readonly List<PropParm> props = new List<PropParm>();
        internal EaseType easeType = EaseType.EaseOutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool autoKill = true;
        internal float delay = 0f;
        internal TweenDelegate.TweenCallback onComplete;

        public TweenParms Prop(string propName, object endVal)
        {
            return Prop(propName, endVal, false);
        }

        public TweenParms Ease(EaseType ease)
        {
            easeType = ease;
            return this;
        }

        /// <summary>
        /// A property or field of the target to tween to endVal (to its start plus endVal when relative).
        /// </summary>
        public TweenParms Prop(string propName, object endVal, bool isRelative)
        {
            PropParm p = new PropParm();
            p.name = propName;
            p.endValue = endVal;
            p.isRelative = isRelative;
            props.Add(p);
            return this;
        }

        /// <summary>
        /// Plays the tween count times (-1: for ever); Yoyo plays every second loop backwards.
        /// </summary>
        public TweenParms Loops(int count, LoopType type)
        {
            loops = count;
            loopType = type;
            return this;
        }

        /// <summary>
        /// With true (the default) a completed tween is gone and can't be restarted.
        /// </summary>
        public TweenParms AutoKill(bool active)
        {
            autoKill = active;
            return this;
        }

        public TweenParms Delay(float seconds)
        {
            delay = seconds;
            return this;
        }
    }
}

// Stand-in for HOTween (third-party tween library): HOTween, the entry point that starts tweens.
namespace Holoville.HOTween
{
    public static class HOTween
    {
        /// <summary>
        /// Nothing to set up here: the tweens are driven by a runner object made on first use.
        /// </summary>
        public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverloading)
        {
        }

        /// <summary>
        /// Starts tweening the properties or fields named in parms of target to their end values over
        /// duration seconds (scaled time), from the next frame.
        /// </summary>
        public static Tweener To(object target, float duration, TweenParms parms)
        {
            return new Tweener(target, duration, parms);
        }
    }
}

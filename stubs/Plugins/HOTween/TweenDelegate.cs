// Stand-in for HOTween (third-party tween library): TweenDelegate, the callback shapes of HOTween.Core.
namespace Holoville.HOTween.Core
{
    public class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}

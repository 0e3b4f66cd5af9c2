// Stand-in for HOTween (third-party tween library): LoopType, how a looping tween starts each new loop.
namespace Holoville.HOTween
{
    public enum LoopType
    {
        Restart,
        Yoyo
    }
}

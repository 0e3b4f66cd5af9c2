// Stand-in for HOTween (third-party tween library): EaseType, the easing curves of a tween.
namespace Holoville.HOTween
{
    public enum EaseType
    {
        Linear,
        EaseInSine,
        EaseOutQuad,
        EaseInCubic,
        EaseOutCirc
    }
}

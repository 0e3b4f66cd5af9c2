// Part of the stand-in for the Unity engine: the coordinate space of Transform.Translate and Rotate.
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }
}

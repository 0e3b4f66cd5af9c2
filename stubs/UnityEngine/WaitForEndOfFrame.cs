// Part of the stand-in for the Unity engine: a coroutine resumes after LateUpdate of this frame.
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}

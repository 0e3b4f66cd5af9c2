// Part of the stand-in for the Unity engine: a coroutine resumes with the next frame's coroutines.
namespace UnityEngine
{
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }
}

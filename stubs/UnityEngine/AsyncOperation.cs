// Part of the stand-in for the Unity engine: an operation a coroutine can wait for until isDone.
namespace UnityEngine
{
    public class AsyncOperation : CustomYieldInstruction
    {
        public virtual bool isDone { get { return true; } }
        public virtual float progress { get { return isDone ? 1f : 0f; } }

        public override bool keepWaiting { get { return !isDone; } }
    }
}

// Part of the stand-in for the Unity engine: a sound clip placeholder (there is no sound device).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }
}

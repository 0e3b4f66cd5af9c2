// Part of the stand-in for the Unity engine: the listener's global pause and volume.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static bool pause;
        public static float volume = 1f;
    }
}

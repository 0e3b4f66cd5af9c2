// Part of the stand-in for the Unity engine: layout GUI calls; nothing is drawn.
namespace UnityEngine
{
    public static class GUILayout
    {
        public static void Label(string text)
        {
        }
    }
}

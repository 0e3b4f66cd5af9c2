// Part of the stand-in for the Unity engine: immediate-mode GUI calls; nothing is drawn.
namespace UnityEngine
{
    public static class GUI
    {
        public static void Label(Rect position, string text)
        {
        }
    }
}

// Part of the stand-in for the Unity engine: the scene's lightmap slots.
namespace UnityEngine
{
    public static class LightmapSettings
    {
        static LightmapData[] s_Lightmaps = new LightmapData[0];

        // Setting null leaves no slots, as in Unity.
        public static LightmapData[] lightmaps
        {
            get { return s_Lightmaps; }
            set { s_Lightmaps = value ?? new LightmapData[0]; }
        }
    }
}

// Part of the stand-in for the Unity engine: the textures of one lightmap slot.
namespace UnityEngine
{
    public class LightmapData
    {
        public Texture2D lightmapFar;
    }
}

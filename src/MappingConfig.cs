/// <summary>
/// Folder prefix under Resources from which each scene's lightmap textures are loaded.
/// </summary>
public class MappingConfig
{
	public static readonly string ScenePath = "LightMap/";

}

/// <summary>
/// Asset group of the assets loaded from a path: source is the scene element group.
/// </summary>
public class PathType
{
	public const int source = AssetGroup.SceneElement;
}

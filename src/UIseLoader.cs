using System.Collections.Generic;

/// <summary>
/// Loads what every UI shares before the first UI loads; it stays in the Forever group.
/// </summary>
public class UIseLoader
{
    private static readonly List<string> m_PreloadList = new List<string>()
    {
        "UINew/Atlas/Common",
        "UINew/Font/Font",
    };

    public static void LoadBeforeUILoads()
    {
        foreach (string path in m_PreloadList)
        {
            AssetManager.LoadRightNow(path, AssetGroup.Forever);
        }
    }
}

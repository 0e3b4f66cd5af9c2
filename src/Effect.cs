/// <summary>
/// Effect表的一行: 特效资源的路径
/// </summary>
public class Effect
{
    public int ID;
    public string AssetPath;
}

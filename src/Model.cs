/// <summary>
/// Model表的一行: 模型资源的路径
/// </summary>
public class Model
{
    public int ID;
    public string AssetPath;
}

/// <summary>
/// 图标 (Img.csv): Name is the sprite name in the atlas.
/// </summary>
public class Img
{
    public int ID;
    public string Name;
}

/// <summary>
/// Audio表的一行: AssetPath 是Resources下不带后缀的路径, PlayMode 见AudioPlayMode
/// </summary>
public class Audio
{
    public int ID;
    public string AssetPath;
    public int PlayMode;
    public float Volume;
}

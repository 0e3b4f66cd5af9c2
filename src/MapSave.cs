/// <summary>
/// 地图存档: willPlayingLevel is the latest level unlocked, the one the map opens on.
/// </summary>
public class MapSave : SaveBase
{
    public int willPlayingLevel;

    public override void Init()
    {
        base.Init();
        willPlayingLevel = 0;
    }
}

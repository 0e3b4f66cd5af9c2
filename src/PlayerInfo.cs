/// <summary>
/// 玩家当前状态, kept as JSON in the score and rank entries.
/// </summary>
public class PlayerInfo
{
    //战力
    public static int zhanLi;

    public int power;
    public int weaponId;

    public static PlayerInfo GetCurStatus()
    {
        PlayerInfo info = new PlayerInfo();
        info.power = zhanLi;
        info.weaponId = Save.GetWeaponSaveData().CurrentId;
        return info;
    }
}

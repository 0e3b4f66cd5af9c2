/// <summary>
/// 赛车变速; Manager.Init starts it.
/// </summary>
public class CarSpeedChange : ManagerBase
{
    public static readonly CarSpeedChange Instance = new CarSpeedChange();
}

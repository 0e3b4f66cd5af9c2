/// <summary>
/// 限时购买自动弹出礼包; Manager.Init starts it.
/// </summary>
public class GiftBagPopManager : ManagerBase
{
    public static readonly GiftBagPopManager Instance = new GiftBagPopManager();
}

/// <summary>
/// 武器存档: the weapon the player shoots with.
/// </summary>
public class WeaponSave : SaveBase
{
    public int CurrentId;

    public override void Init()
    {
        base.Init();
        CurrentId = 1;
    }
}

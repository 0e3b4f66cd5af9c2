/// <summary>
/// 武器各等级规格 (WeaponSpec.csv). NameId is a MulLan text id.
/// </summary>
public class WeaponSpec
{
    public int ID;
    public int WeaponId;
    public int Level;
    public int NameId;

    public int GetNameId()
    {
        return NameId;
    }
}

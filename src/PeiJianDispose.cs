/// <summary>
/// Pairs an id with an attack value.
/// </summary>
public class WeaponAtk
{
    public int id;
    public float value;

    public WeaponAtk()
    {
    }

    public WeaponAtk(int id, float atk)
    {
        this.id = id;
        value = atk;
    }
}

public class PeiJianDispose
{
    public CarProperty atbs;
    public static PeiJianDispose instance = new PeiJianDispose();

    public void Init()
    {
        atbs = new CarProperty();
    }
}

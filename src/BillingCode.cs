/// <summary>
/// 计费点 (BillingCode.csv): the game's pay code and the China Mobile (JD) code it maps to.
/// </summary>
public class BillingCode
{
    public int ID;
    public string CODE;
    public string JD_CODE;
}

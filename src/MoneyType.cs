/// <summary>
/// 货币类型; the int values are the failType and costType of the RongHe options.
/// </summary>
public enum MoneyType
{
    Coin,
    Diamond,
    RMB,
}

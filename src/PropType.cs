/// <summary>
/// Prop kinds are numbered from 1, so a Type of 0 matches none of them.
/// </summary>
public enum PropType
{
    Coin = 1,
    Diamond = 2,
    Parts = 3,
    Common = 4
}

using System.Collections.Generic;

/// <summary>
/// 背包: coins, diamonds, revives and the props held.
/// </summary>
public class PackData : SaveBase
{
    public int CoinCount;
    public int DiamondCount;
    public int ReviveCount;
    public List<PackProp> props;

    public override void Init()
    {
        base.Init();
        CoinCount = 0;
        DiamondCount = 0;
        ReviveCount = 0;
        props = new List<PackProp>();
    }

    /// <summary>
    /// A prop never held is added with a count of 0, so the result is never null.
    /// </summary>
    public PackProp GetProp(int pPropId)
    {
        PackProp prop = props.Find(one => one.id == pPropId);
        if (prop == null)
        {
            prop = new PackProp();
            prop.id = pPropId;
            props.Add(prop);
        }
        return prop;
    }

    // 拾取道具
    public void PickBuffProp(int pPropId, int pCount)
    {
        GetProp(pPropId).count += pCount;
    }

    /// <summary>
    /// Adds coins or diamonds; RMB is not kept in the pack.
    /// </summary>
    public void Earn(MoneyType pType, int pCount)
    {
        if (pType == MoneyType.Coin)
        {
            CoinCount += pCount;
        }
        else if (pType == MoneyType.Diamond)
        {
            DiamondCount += pCount;
        }
    }
}

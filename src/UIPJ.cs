using UnityEngine;

/// <summary>
/// 配件界面: the parts bag and the fusion beside it; the bag is built once, when the screen loads.
/// </summary>
public class UIPJ : UIBase
{
    public PJBag bag;

    public override void OnLoad()
    {
        base.OnLoad();
        bag.Init();
    }
}

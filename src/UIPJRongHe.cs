using UnityEngine;

/// <summary>
/// 配件融合: parts of one grade chosen from the bag fill the slots; with every slot filled and the
/// cost paid, RongHeControl rolls a part of the next grade.
/// </summary>
public class UIPJRongHe : MonoBehaviour
{
    public RongHeSlot[] slots;
    public RongHeStatus status;
    public GameObject btnRongHe;

    RongHeControl control;

    public void Init()
    {
        control = new RongHeControl();
        status.Init();
        status.isVisible = false;
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i].Init(Cancel);
        }
        UIEventListener.Get(btnRongHe).onClick = (go) => RongHe();
    }

    /// <summary>
    /// One part of the stack goes into the first empty slot. The highest grade has no next grade,
    /// and a grade other than the one already chosen is refused.
    /// </summary>
    public void OnChoose(BagPJ data)
    {
        int[] colors = PJGlobal.instance.colors;
        if (data.color >= colors[colors.Length - 1])
        {
            return;
        }
        RongHeSlot empty = null;
        for (int i = 0; i < slots.Length; i++)
        {
            if (!slots[i].isEmpty && slots[i].data.color != data.color)
            {
                return;
            }
            if (slots[i].isEmpty && empty == null)
            {
                empty = slots[i];
            }
        }
        if (empty == null)
        {
            return;
        }

        BagPJ one = new BagPJ();
        one.id = data.id;
        one.color = data.color;
        one.count = 1;
        Save.GetPeiJianData().Choose(data.cellID);
        empty.Show(one);

        status.isVisible = true;
        status.HintFor(data.color);
    }

    /// <summary>
    /// 取消: the part goes back to the bag.
    /// </summary>
    void Cancel(RongHeSlot slot)
    {
        if (slot.isEmpty)
        {
            return;
        }
        Save.GetPeiJianData().InBag(slot.data.id);
        slot.Clear();
    }

    void RongHe()
    {
        for (int i = 0; i < slots.Length; i++)
        {
            if (slots[i].isEmpty)
            {
                return;
            }
        }
        int color = slots[0].data.color;
        RongHeOption option = control.GetOption(color);
        MoneyType costType = (MoneyType)option.costType;
        PackData pack = Save.GetPackData();
        long have = costType == MoneyType.Coin ? pack.CoinCount : pack.DiamondCount;
        if (have < option.cost)
        {
            InfoPopControl.instance.Pop("配件融合", "货币不足");
            return;
        }
        pack.Earn(costType, -option.cost);
        Main.LostCurrentAndCoin("配件融合", costType, option.cost);

        int pjID;
        bool isSuccess = control.BeginRongHe(color, out pjID);
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i].Clear();
        }
        if (isSuccess)
        {
            status.HintSuccess();
        }
        else
        {
            status.HintFor(color);
        }
        Save.SaveData();
    }
}

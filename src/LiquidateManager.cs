/*
 * Settles a finished stage when the GKReward event fires. The event's arguments are copied into a
 * fresh RewardInfo. The stage's base coins, collected coins and props are credited to the saved
 * pack data. The filled RewardInfo is then sent out in an AccountInfo event. The steps share
 * m_cRewardInfo and m_oReward, so they must run in the order Liquidate calls them.
 */
using System.Collections.Generic;
using UnityEngine;
using GKRewardLevel = UIGKResultGUI.GKRewardLevel;

public class LiquidateManager : ManagerBase
{
    #region Data
    private RewardInfo m_cRewardInfo;
    private object[] m_oReward;
    #endregion


    #region External
    private static LiquidateManager m_sInstance;
    public static LiquidateManager Instance
    {
        get
        {
            // Created lazily on first access.
            if (m_sInstance == null)
                m_sInstance = new LiquidateManager();
            return m_sInstance;
        }
    }
    #endregion


    #region Public
    public override void Init()
    {
        // Init must run before any stage ends, or no settlement happens.
        EventManager.RegisterEvent(EventKey.GKReward, Liquidate);
    }
    #endregion


    #region Private
    /// <summary>
    /// Expects args as [0] reward level int, [1] base coins int, [2] Dictionary&lt;int,int&gt; of
    /// chest props, [3] result string, [4] max-level bool, [5] pack id int. SaveRewardData runs
    /// before TriggerEvent, so listeners see coins after any doubling. Clear runs last so the
    /// gathered prop is not counted again next stage.
    /// </summary>
    private void Liquidate(object[] args)
    {
        HUDRoot.Instance.Clear();
        CameraEffectMgr.Instance.Clear();

        var p = PlayerManager.GetPlayer();
        if (p != null && p.SpeedLine != null)
            p.SpeedLine.DestroyFx();

        m_cRewardInfo = new RewardInfo();
        m_oReward = args;

        LiquidateBaseReward();
        LiquidateChestReward();
        LiquidateResult();
        SaveRewardData();
        TriggerEvent();
        Clear();
    }

    private void LiquidateBaseReward()
    {
        m_cRewardInfo.CoinGather = PackManager.Coin;
        m_cRewardInfo.CoinBase = (int)m_oReward[1];
    }

    private void LiquidateChestReward()
    {
        Dictionary<int, int> chestProps = (Dictionary<int, int>)m_oReward[2];
        // Only the first gathered prop counts; a list of [7, 9] adds one of prop 7.
        if (PropEvent.PropGatList.Count >= 1)
        {
            int propId = PropEvent.PropGatList[0];
            if (m_cRewardInfo.PropDict.ContainsKey(propId))
            {
                m_cRewardInfo.PropDict[propId]++;
            }
            else
            {
                m_cRewardInfo.PropDict.Add(propId, 1);
            }
        }
        // Chest props are merged by id: {7:1} plus chest {7:2, 8:1} gives {7:3, 8:1}.
        foreach (var kv in chestProps)
        {
            if (m_cRewardInfo.PropDict.ContainsKey(kv.Key))
            {
                m_cRewardInfo.PropDict[kv.Key] += kv.Value;
            }
            else
            {
                m_cRewardInfo.PropDict.Add(kv.Key, kv.Value);
            }
        }
    }

    private void LiquidateResult()
    {
        m_cRewardInfo.RewardLevel = (GKRewardLevel)(int)m_oReward[0];
        m_cRewardInfo.result = (string)m_oReward[3];
        m_cRewardInfo.isMaxLevel = (bool)m_oReward[4];
    }

    private void TriggerEvent()
    {
        EventManager.TriggerEvent(EventKey.AccountInfo, false, m_cRewardInfo);
    }

    public void SaveRewardData()
    {
        int packId = (int)m_oReward[5];

        // For pack 4011 nothing is credited and coins stay undoubled, yet the event still fires.
        if (packId == 4011)
        {
            return;
        }

        PackData packdata = Save.GetPackData();
        
        // Coins are doubled only in an Infinite game while prop 1004 is auto-used.
        bool isEndless = UIGame.gt == GameType.Infinite && packdata.GetProp(1004).isAutoUsing;

        int winCoinMultiple;
        if (!isEndless)
        {
            winCoinMultiple = 1;
        
        }
        else
        {
            winCoinMultiple = 2;
        }

        // With CoinBase 50 and CoinGather 30 doubled, this gives 100 and 60, so 160 coins are
        // added below.
        m_cRewardInfo.winCoin(winCoinMultiple);

        int coinCount = 0;
        int diamondCount = 0;

        packdata.CoinCount += m_cRewardInfo.CoinBase;
        coinCount += m_cRewardInfo.CoinBase;

        packdata.CoinCount += m_cRewardInfo.CoinGather;
        coinCount += m_cRewardInfo.CoinGather;

        Dictionary<int, Prop> props = CsvTable<Prop>.GetTable();

        foreach (var pair in m_cRewardInfo.PropDict)
        {
            int propId = pair.Key;
            // Throws KeyNotFoundException if a prop id is missing from the Prop table.
            Prop prop = props[propId];
            switch ((PropType)prop.Type)
            {
                case PropType.Coin:
                    packdata.CoinCount += pair.Value;
                    coinCount += pair.Value;
                    break;
                case PropType.Diamond:
                    packdata.DiamondCount += pair.Value;
                    diamondCount += pair.Value;
                    break;
                case PropType.Parts:
                    int pmId;
                    // A failed parse leaves pmId at 0, so no part is added.
                    int.TryParse(prop.Value, out pmId);
                    if (pmId > 0)
                        Save.GetPeiJianData().InBag(pmId, pair.Value);
                    break;
                case PropType.Common:
                    packdata.PickBuffProp(propId, pair.Value);
                    break;
            }
        }
        // Totals are reported once per currency, and only when positive.
        if (coinCount > 0)
        {
            Main.GainCurrentAndCoin("关卡结算获得", MoneyType.Coin, coinCount);
        }
        if (diamondCount > 0)
        {
            Main.GainCurrentAndCoin("关卡结算获得", MoneyType.Diamond, diamondCount);
        }
    }

    public void Clear()
    {
        PropEvent.PropGatList.Clear();
    }
    #endregion
}

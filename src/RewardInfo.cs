/*
 * Holds one stage's settlement results: reward level, coin amounts, the result text and prop
 * counts by id.
 */
using System.Collections.Generic;
using UnityEngine;
using GKRewardLevel = UIGKResultGUI.GKRewardLevel;

public class RewardInfo
{
    public GKRewardLevel RewardLevel;

    public int CoinGather;
    public int CoinBase;

    public string result;
    public bool isMaxLevel;

    public Dictionary<int, int> PropDict = new Dictionary<int, int>();

    /// <summary>
    /// winCoin(2) on CoinGather 30 and CoinBase 50 gives 60 and 100.
    /// </summary>
    public void winCoin(int times = 1)
    {
        CoinGather *= times;
        CoinBase *= times;
    }
}
public class RewardProp
{
    public int Id;

    public int packId;
    public List<PropInfo> PropList;

   

}

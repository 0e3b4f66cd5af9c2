// RaceAi lives in this file: RaceAi.cs would clash with RaceAI.cs on case-insensitive file systems.
/// <summary>
/// RaceAi表的一行: ID/100 是AI种类(1拾取道具 2撞击NPC 4护盾 5飞弹 6变速),
/// Distance 是NPC领先玩家的距离区间[min;max), Params 是该区间的参数
/// </summary>
public class RaceAi
{
    public int ID;
    public int[] Distance;
    public string Params;
}

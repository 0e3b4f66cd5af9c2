using System.Collections.Generic;
using System.Linq;

public class RankGetResponce
{
    public int rank;
    //玩家状态 Json
    public string info;
    public int score;
    public long uid;
    public bool isPlay;
    public int bid;
    public bool isFriend;

    /// <summary>
    /// Highest score first; equal scores keep their order.
    /// </summary>
    public static void SortByScore(List<RankGetResponce> list)
    {
        List<RankGetResponce> sorted = list.OrderByDescending(one => one.score).ToList();
        list.Clear();
        list.AddRange(sorted);
    }
}

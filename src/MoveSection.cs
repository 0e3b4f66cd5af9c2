using UnityEngine;

/// <summary>
/// 车正在走的路段. 路是沿z的直道, LinkTm 是路段的连接点, 它的父节点是路段的起点;
/// 车的位置 = 起点 + (横向偏移, 0, 路长).
/// </summary>
public class MoveSection
{
    private static Transform s_Link;

    public Transform LinkTm;
    public int sectionIndex;

    public MoveSection(Transform pLinkTm)
    {
        LinkTm = pLinkTm;
    }

    /// <summary>
    /// 场景里的路段(Road/Link), 没有就建一个在原点
    /// </summary>
    public static MoveSection FirstSection()
    {
        if (!s_Link)
        {
            GameObject tRoad = new GameObject("Road");
            s_Link = new GameObject("Link").transform;
            s_Link.parent = tRoad.transform;
        }
        return new MoveSection(s_Link);
    }

    public Vector3 Origin
    {
        get { return LinkTm.parent.position; }
    }

    /// <summary>
    /// 复制一份, 让别的车沿同一路段走而不改动原来的
    /// </summary>
    public MoveSection Copy()
    {
        return (MoveSection)MemberwiseClone();
    }
}

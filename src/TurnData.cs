using UnityEngine;

/// <summary>
/// 入弯触发器上的弯道类型, 优先于路段的设置
/// </summary>
public class TurnData : MonoBehaviour
{
    public RoadType roadType;
}

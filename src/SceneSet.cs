using UnityEngine;

/// <summary>
/// 路段的设置
/// </summary>
public class SceneSet : MonoBehaviour
{
    public RoadType roadType;
    public bool canDrift;
}

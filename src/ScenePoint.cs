using UnityEngine;

/// <summary>
/// 路标(RoadMark): 所在路段的序号和到这里的路长
/// </summary>
public class ScenePoint : MonoBehaviour
{
    public float RoadLen;
    public int sectionIndex;
}

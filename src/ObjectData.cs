using UnityEngine;

/// <summary>
/// 挂在NPC和怪物根节点上的身份数据
/// </summary>
public class ObjectData : MonoBehaviour
{
    public int objectId;
    public ObjectType objectType;
    /// <summary>
    /// 0 普通对象, 可被幻影和超车穿过
    /// </summary>
    public int param;
}

using UnityEngine;

/// <summary>
/// 场景中的角色
/// </summary>
public class Character
{
    protected GameObject m_Model;

    /// <summary>
    /// 没有模型或模型没激活时算隐藏
    /// </summary>
    public bool InHide()
    {
        return m_Model == null || !m_Model.activeInHierarchy;
    }
}

using UnityEngine;

/// <summary>
/// Each effect pairs OnStart with OnEnd; OnEnd should undo what OnStart changed.
/// </summary>
public abstract class BuffEffect 
{
    /// <summary>
    /// 开始，激活这个Buff
    /// </summary>
    public abstract void OnStart();

    /// <summary>
    /// 结束，去掉这个Buff的影响
    /// </summary>
    public abstract void OnEnd();
}

/*
 * Buff whose start only runs Excute, skipping the hint, registration, timer and effects, and whose
 * end does nothing at all.
 */
using UnityEngine;
public class DataBuff : BuffBase{

    public DataBuff(int pBuffId,float pBuffTime)
    {
        Init(pBuffId, pBuffTime);
    }

    public override void OnBuffStart()
    {
        base.Excute();
    }

    /// <summary>
    /// 推翻了父类的缺省操作.
    /// </summary>
    public override void OnBuffEnd()
    {
        
    }
}

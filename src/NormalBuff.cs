/*
 * Complete timed buff. After the base start it plays the effect and sound, starts each special
 * effect listed in its Buff row, and hands itself to its BuffTimer for BuffTime seconds. Ending
 * runs the base end, then ends every effect that was created and destroys the visual effect.
 */
using UnityEngine;

public class NormalBuff:BuffBase
{
    //属性特效
    private BuffEffect[] m_mapBuffEffect;

	public NormalBuff(int pBuffId,float pBuffTime){
        Init(pBuffId, pBuffTime);
	}

    public override void OnBuffStart()
    {
        base.OnBuffStart();

        PlayFx();
        PlayAudio();
        PlayEffects();
        BuffTimer.StartCount(this, BuffTime);
    }

    public override void OnBuffEnd()
    {
        base.OnBuffEnd();

        StopEffects();
		DestroyFx ();
    }

    private void PlayEffects()
    {
        int[] sps = CsvTable<Buff>.GetRow(Id).Special;
        // One slot per Special entry; zero entries are skipped and leave null slots, which
        // StopEffects ignores.
        m_mapBuffEffect = new BuffEffect[sps.Length];

        for (int i = 0; i < m_mapBuffEffect.Length; i++)
        {
            if (sps[i] == 0)
                continue;

            m_mapBuffEffect[i] = BuffEffectFactory.CreateEffect(sps[i]);
            if (sps[i] == (int)BuffSpecialType.Shield)//判断是狙击盾
            {
                // Registers this buff as BuffManager's RaceShield, so a collision can end the
                // shield buff early.
                BuffManager.Instnace.RaceShield = this;//存放指针,碰撞后,快速销毁buff用
            }
            m_mapBuffEffect[i].OnStart();
        }
    }

    private void StopEffects()
    {
        // OnBuffEnd must follow OnBuffStart, because m_mapBuffEffect is only assigned in
        // PlayEffects.
        for (int i = 0; i < m_mapBuffEffect.Length; i++)
        {
            if (m_mapBuffEffect[i] != null)
            {
                m_mapBuffEffect[i].OnEnd();
            }
        }
    }
}

/*
 * Runs per-frame player updates while a run is on, from one created GameObject. StartRun creates
 * that object if needed, sets the first NPC spawn ahead of the player and starts the engine sound.
 * StopRun destroys it and stops the sound. Each Update drives the player's limits, drift, overtake
 * counting and NPC spawning, then sets the engine pitch.
 */
using UnityEngine;

/// <summary>
/// 跑动中每帧更新玩家: 速度, 漂移距离, 超车, NPC生成和引擎声
/// </summary>
public class PlayerRun : MonoBehaviour
{
    private static PlayerRun m_Run;

    public static void StartRun()
    {
        if (!m_Run)
        {
            m_Run = new GameObject("PlayerRun").AddComponent<PlayerRun>();
        }
        PlayerObject tPlayer = PlayerManager.GetPlayer();
        if (tPlayer != null)
        {
            NPCBirthMgr.Instance.StartBirth(tPlayer.GetPosition());
        }
        AudioObj tEngine = GetEngine();
        if (tEngine)
        {
            tEngine.PlayAudio();
        }
    }

    public static void StopRun()
    {
        if (m_Run)
        {
            Destroy(m_Run.gameObject);
        }
        // Cleared even if the object is already gone, so StartRun always builds a new one.
        m_Run = null;
        AudioObj tEngine = GetEngine();
        if (tEngine)
        {
            tEngine.StopAudio();
        }
    }

    private static AudioObj GetEngine()
    {
        GameObject tAccelerator = AudioManager.Instance.Accelerator;
        return tAccelerator ? tAccelerator.GetComponent<AudioObj>() : null;
    }

    void Update()
    {
        PlayerObject tPlayer = PlayerManager.GetPlayer();
        if (tPlayer == null)
        {
            return;
        }
        tPlayer.OnRun();
        PlayerDrift.CheckDrift();
        PlayerManager.CheckOverTake();
        NPCBirthMgr.Instance.CheckBirth(tPlayer.GetPosition());

        AudioObj tEngine = GetEngine();
        if (tEngine)
        {
            // Passes the fraction of the target speed reached: 30 out of 60 gives 0.5.
            tEngine.PitchChange(tPlayer.GetCurSpeed() / tPlayer.GetTargetSpeed());
        }
    }
}

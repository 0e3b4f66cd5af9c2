/*
 * Tracks in the static InSide flag whether the player car is touching the road side. Leaving the
 * side also stops the current player's effect and friction animation, while entering only sets the
 * flag. The effect is loaded lazily under the parent passed to the constructor, and StopFx does
 * nothing before the first PlayFx.
 */
using UnityEngine;

/// <summary>
/// 玩家擦路边: 擦着路边时车速受摩擦减慢, 并冒出火花
/// </summary>
public class PlayerSideWipe
{
    public const int WipeFxId = 1010;

    /// <summary>
    /// 擦路边时目标速度的比例
    /// </summary>
    public const float Friction = 0.6f;

    public static bool InSide;

    private Transform m_FxParent;
    private FxLoder m_FxLoder;

    public PlayerSideWipe(Transform pFxParent)
    {
        m_FxParent = pFxParent;
    }

    public static void CollideRoadSide(bool pEnter)
    {
        InSide = pEnter;
        PlayerObject tPlayer = PlayerManager.GetPlayer();
        if (!pEnter && tPlayer != null)
        {
            tPlayer.cPlayerSideWipe.StopFx();
            tPlayer.playerAnimator.StopFrictionAnim();
        }
    }

    public void PlayFx()
    {
        // The effect is loaded only once; later calls just show the same object again.
        if (m_FxLoder == null)
        {
            m_FxLoder = new FxLoder();
            m_FxLoder.LoadFx(WipeFxId, m_FxParent, true);
        }
        m_FxLoder.SetFxObjActive(true);
    }

    public void StopFx()
    {
        if (m_FxLoder != null)
        {
            m_FxLoder.SetFxObjActive(false);
        }
    }
}

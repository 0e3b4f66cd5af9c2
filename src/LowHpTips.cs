/*
 * GetInstance builds the singleton on first use, or again once it is destroyed: a holder object
 * with an inactive child Tip. Show turns the tip on when HP is at most MaxHP times lowRate and
 * schedules Release after showTime seconds.
 */
using UnityEngine;

/// <summary>
/// Red warning shown for a while when the player's HP falls to a quarter or less.
/// </summary>
public class LowHpTips : MonoBehaviour
{
    private static LowHpTips m_Instance;

    public static LowHpTips GetInstance()
    {
        if (m_Instance == null)
        {
            GameObject go = new GameObject("LowHpTips");
            m_Instance = go.AddComponent<LowHpTips>();
            m_Instance.m_Tip = new GameObject("Tip");
            m_Instance.m_Tip.transform.parent = go.transform;
            m_Instance.m_Tip.SetActive(false);
        }
        return m_Instance;
    }

    public float lowRate = 0.25f;
    public float showTime = 2f;

    private GameObject m_Tip;

    public void Show()
    {
        PlayerObject player = PlayerManager.GetPlayer();
        if (player == null || player.MaxHP <= 0)
            return;
        // Example: with MaxHP 100 and lowRate 0.25, HP 25 shows the tip and HP 26 does not.
        if (player.HP > player.MaxHP * lowRate)
            return;
        m_Tip.SetActive(true);
        Invoke("Release", showTime);
    }

    public void Release()
    {
        // Cancelling here clears every pending call, including those from repeated Shows.
        CancelInvoke("Release");
        m_Tip.SetActive(false);
    }
}

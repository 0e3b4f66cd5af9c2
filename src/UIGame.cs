using UnityEngine;

/// <summary>
/// 游戏界面: the boss life bar, the damage tip and the pause menu.
/// </summary>
public class UIGame : UIBase
{
    /// <summary>
    /// Type of the game being played (race level or endless).
    /// </summary>
    public static GameType gt = GameType.Normal;

    public LifeBar bossHP;
    public GameObject pauseMenu;
    public GameObject btnContinue;
    public UILabel lbDamage;

    private float m_Damage;

    /// <summary>
    /// Last damage the player took, shown as a tip.
    /// </summary>
    public float damage
    {
        get { return m_Damage; }
        set
        {
            m_Damage = value;
            if (lbDamage != null)
                lbDamage.text = "-" + (int)value;
        }
    }

    public override void OnLoad()
    {
        base.OnLoad();
        if (btnContinue != null)
            UIEventListener.Get(btnContinue).onClick += OnContinue;
        if (pauseMenu != null)
            pauseMenu.SetActive(false);
    }

    public override void OnShow()
    {
        base.OnShow();
        GKManager.Instance.m_isJustIntoGK = gt == GameType.Normal;
        if (GKManager.Instance.m_isJustIntoGK && RaceLevel.Need.gk != null)
            RaceLevel.Need.gk.Reset();
    }

    public override void OnHide()
    {
        base.OnHide();
        GKManager.Instance.m_isJustIntoGK = false;
        if (pauseMenu != null)
            pauseMenu.SetActive(false);
    }

    public void ShowPauseMenu()
    {
        if (pauseMenu == null || pauseMenu.activeSelf)
            return;
        pauseMenu.SetActive(true);
        Main.Puase(true);
    }

    private void OnContinue(GameObject go)
    {
        pauseMenu.SetActive(false);
        Main.Puase(false);
    }
}

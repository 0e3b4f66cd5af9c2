using UnityEngine;

/// <summary>
/// Base of every screen loaded by UIManager. OnLoad runs once after the prefab is instantiated
/// (still hidden); Show calls OnShow before the object is activated, so a screen's OnEnable sees
/// what OnShow prepared.
/// </summary>
public class UIBase : MonoBehaviour
{
    public virtual void OnLoad()
    {
    }

    public virtual void OnShow()
    {
    }

    public virtual void OnHide()
    {
    }

    public bool InShowing()
    {
        return gameObject.activeSelf;
    }

    public virtual void Show()
    {
        OnShow();
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        if (!gameObject.activeSelf)
            return;
        gameObject.SetActive(false);
        OnHide();
    }
}

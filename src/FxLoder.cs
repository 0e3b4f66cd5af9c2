/*
 * Wraps one async effect load. LoadFx stores the parent, its position at the call, the lifetime
 * and the follow flag, then AssetManager.LoadAsync calls FinishLoad. Calls to SetFxObjActive,
 * SexFxLocalVector3 and DestroyFx made before the load ends are kept in fields. FinishLoad then
 * applies them to the new object in this order: placement, local offset, timed destroy, active
 * state.
 */
using UnityEngine;

/// <summary>
/// 按Effect表的id异步加载一个特效. pFollow 为true时挂在pParent下随它移动, 否则只放在调用时它所在的位置;
/// pTime 大于0时特效在pTime秒后自动销毁. 加载完成前的显隐, 位置和销毁在加载完后补上.
/// </summary>
public class FxLoder
{
    private GameObject m_FxObj;
    private Transform m_Parent;
    private Vector3 m_Position;
    private bool m_Follow;
    private float m_Time;
    private bool m_Active = true;
    private bool m_Destroy;
    private bool m_HasLocal;
    private Vector3 m_Local;

    public void LoadFx(int pFxId, Transform pParent)
    {
        LoadFx(pFxId, pParent, 0f, false);
    }

    public void LoadFx(int pFxId, Transform pParent, bool pFollow)
    {
        LoadFx(pFxId, pParent, 0f, pFollow);
    }

    public void LoadFx(int pFxId, Transform pParent, float pTime)
    {
        LoadFx(pFxId, pParent, pTime, false);
    }

    public void LoadFx(int pFxId, Transform pParent, float pTime, bool pFollow)
    {
        Effect tEffect = CsvTable<Effect>.GetRow(pFxId);
        if (tEffect == null)
        {
            Debug.LogError("effect is null of " + pFxId);
            return;
        }
        m_Parent = pParent;
        // The position is taken now, so an effect that does not follow appears where the parent
        // was at the call, not where it is when loading ends.
        m_Position = pParent.position;
        m_Time = pTime;
        m_Follow = pFollow;
        AssetManager.LoadAsync(this, tEffect.AssetPath, FinishLoad, AssetGroup.SceneElement);
    }

    private void FinishLoad(AssetResOut pAssetResout, params object[] pArgs)
    {
        // 已要求销毁, 或要跟随的父节点在加载期间被销毁, 就不再创建
        if (m_Destroy || (m_Follow && !m_Parent))
        {
            return;
        }
        m_FxObj = pAssetResout.CreateGameObject();
        if (m_FxObj == null)
        {
            return;
        }
        if (m_Follow)
        {
            m_FxObj.transform.parent = m_Parent;
            // Zeroing the local transform puts the effect at the parent's pivot with the parent's
            // rotation and scale.
            m_FxObj.transform.localPosition = Vector3.zero;
            m_FxObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
            m_FxObj.transform.localScale = Vector3.one;
        }
        else
        {
            m_FxObj.transform.position = m_Position;
        }
        if (m_HasLocal)
        {
            // A stored local offset overrides the placement. On an effect with no parent, the
            // local position is the world position.
            m_FxObj.transform.localPosition = m_Local;
        }
        if (m_Time > 0)
        {
            m_FxObj.AddComponent<EfffectDestroy>().DesTime = m_Time;
        }
        // Active state is applied last, so a hide requested during loading takes effect.
        m_FxObj.SetActive(m_Active);
    }

    public void SetFxObjActive(bool pActive)
    {
        m_Active = pActive;
        if (m_FxObj)
        {
            m_FxObj.SetActive(pActive);
        }
    }

    public void SexFxLocalVector3(Vector3 pLocal)
    {
        m_HasLocal = true;
        m_Local = pLocal;
        if (m_FxObj)
        {
            m_FxObj.transform.localPosition = pLocal;
        }
    }

    public void DestroyFx()
    {
        m_Destroy = true;
        if (m_FxObj)
        {
            GameObject.Destroy(m_FxObj);
        }
        // The reference is cleared so later setters skip the destroyed object. m_Destroy stays
        // set, so any load finishing afterwards creates nothing.
        m_FxObj = null;
    }
}

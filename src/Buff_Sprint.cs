/*
 * SpBuff is a base with empty virtual start and end hooks and icon methods, and Sprint overrides
 * the hooks to transform the player. Start sets the static isTransform flag and asks the player to
 * transform. It then plays a transform step followed by a run step at speed 1.3 and asynchronously
 * loads a transform effect under the body's "Fx" child. End plays the transform_car animation and
 * hands TransformCar to CgAnim as its end handle; TransformCar stops the transform and clears the
 * flag.
 */
using UnityEngine;

public class SpBuff
{
    public GameObject m_PlayerCar;

    public string SpriteName;

    public virtual void SpBuffStart()
    {
    }
    public virtual void SpBuffEnd()
    {
    }
    public void ShowIcon()
    {
    }
    public void HitIcon()
    {
    }
}

public class Sprint : SpBuff
{
    /// <summary>
    /// Static, so it is shared across every Sprint instance and readable without one.
    /// </summary>
    public static bool isTransform = false;
    public GameObject m_TransformBody;
    private Animator m_Animator;
    private GameObject m_TransFxObj;

    private GameObject m_AnimObj;

    public Sprint(float pTransformTime)
    {
        SpriteName = "daoJu_KuangBiao";
        m_PlayerCar = PlayerManager.GetPlayer().CarBody;
    }

    public override void SpBuffStart()
    {
        // The flag is set before TryTransorm. If the transform is refused, m_TransformBody stays
        // unset, so SpBuffEnd takes its early branch and clears the flag.
        isTransform = true;
        if (!PlayerManager.GetPlayer().TryTransorm())
        {
            return;
        }

        m_TransformBody = PlayerManager.GetPlayer().MeshModel;
        if (!m_TransformBody) { return; }

        m_AnimObj = m_TransformBody.transform.FindChild("body").gameObject;

        if (!m_AnimObj) { return; }

        // Two steps: the transform animation at time 0 and speed 1, then run at time 100 and speed
        // 1.3.
        AniData[] pAniDatas = new AniData[] { new AniData(), new AniData() };

        pAniDatas[0].animTime = 0f;

        pAniDatas[0].Speed = 1f;

        pAniDatas[0].cgAnimType = CgAnimType.transform;

        pAniDatas[1].animTime = 100f;

        pAniDatas[1].Speed = 1.3f;

        pAniDatas[1].cgAnimType = CgAnimType.run;

        // Given in the same order as pAniDatas: no handler for the transform step, and
        // PlayTransformAudio for the run step.
        CgEventHandle[] pEventHandle = new CgEventHandle[] { null, PlayTransformAudio };

        CgAnimInfo pAnimInfo = new CgAnimInfo(m_AnimObj, pAniDatas, pEventHandle);

        CgAnim pCgAnim = new CgAnim(pAnimInfo, null);

        pCgAnim.Play();

        BirthFx();
    }
    public override void SpBuffEnd()
    {
        if (!m_TransformBody)
        {
            isTransform = false;
            return;
        }

        AniData[] pAniDatas = new AniData[] { new AniData() };

        pAniDatas[0].animTime = 0f;

        pAniDatas[0].Speed = 1f;

        pAniDatas[0].cgAnimType = CgAnimType.transform_car;

        CgEventHandle[] pEventHandle = new CgEventHandle[] { PlayTransformAudio };

        CgAnimInfo pAnimInfo = new CgAnimInfo(m_AnimObj, pAniDatas, pEventHandle);

        // TransformCar is the CgAnim end handle, so the flag and the player's transform state are
        // reset through it rather than directly here.
        TimerEndHandle pTimerEndHandle = TransformCar;

        CgAnim pCgAnim = new CgAnim(pAnimInfo, pTimerEndHandle);

        pCgAnim.Play();
    }

    private void TransformCar(params object[] pArgs)
    {
        // Same guard as SpBuffEnd: with no transform body there is no transform to stop.
        if (!m_TransformBody) { return; }
        PlayerManager.GetPlayer().StopTransorm();
        isTransform = false;
    }

    private void PlayTransformAudio()
    {
        AudioManager.Instance.PlayAudio(Config.TransformAudio, -1f);
    }

    private void BirthFx()
    {
        string pAssetPath = CsvTable<Effect>.GetRow(Config.TransFx).AssetPath;
        AssetManager.LoadAsync(this, pAssetPath, FinishBirthFx, PathType.source);
    }

    private void FinishBirthFx(AssetResOut pAssetResout, params object[] pArgs)
    {
        // Only the first load creates the effect, so later loads for the same Sprint are ignored.
        if (m_TransFxObj == null)
        {
            m_TransFxObj = pAssetResout.CreateGameObject();
            if (!m_TransFxObj) { return; }

            Transform pFxParent = ToolDispose.GetChild(m_TransformBody.transform, "Fx");
            // When the body has no "Fx" child, the created effect is left where it was created,
            // without a parent.
            if (!pFxParent) { return; }

            m_TransFxObj.transform.parent = pFxParent;
            m_TransFxObj.transform.localPosition = Vector3.zero;
            m_TransFxObj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            m_TransFxObj.transform.localScale = Vector3.one;
        }
    }
}

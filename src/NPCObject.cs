/*
 * Ties one NPC car's loaded model to a CarMove component that moves it along the road and to an AI
 * chosen by type. The constructor builds the model, places it at the given length and lateral
 * offset, and creates the AI last. CarMove is given OnMove as its callback: OnMove runs the AI,
 * sets max speed from the base speed, the timed ratio and the hit-car ratio, and deletes ordinary
 * NPCs left far behind the player. Hits lower HP until DoDie deletes the NPC through NPCManager,
 * whose Release destroys the model.
 */
using UnityEngine;

/// <summary>
/// 一辆NPC车: 模型, 沿路移动, AI, 被撞和死亡
/// </summary>
public class NPCObject
{
    public const int NpcModelId = 200101;
    private const int DieFxId = 2001;
    private const float CarWidth = 2.5f;
    private const float HorSpeed = 5f;
    private const float HitMove = 3f;
    private const float BehindLen = 60f;
    private const float HitNpcLen = 100f;

    public int NpcId;
    public GameObject NpcModel;
    public GameObject MeshModel;
    public Material NpcMat;
    public Collider Collider;
    public NPCAnim NPCAnimator;
    public MoveSection moveSection;

    /// <summary>
    /// 被玩家撞时横向被推开的速度比例, 车头撞为0.1
    /// </summary>
    public float hitHorSpeed = 1f;
    /// <summary>
    /// 比赛NPC主动撞前车时的速度比例
    /// </summary>
    public float hitNpcSpeed = 1f;
    public bool beOverTake;
    public bool IsPolice;
    public bool policeCanHit;
    public bool IsActor;
    public bool MissileOverTake;
    public bool IsReverse;

    private CarMove m_CarMove;
    private NABase m_NpcAi;
    private float m_BaseSpeed;
    private float m_SpeedBL = 1f;
    private float m_Hp = 30f;
    private bool m_IsDie;

    public NPCObject(int pNpcId, NAType pAiType, MoveSection pSection, float pLen, float pHorLen, bool pReverse)
    {
        NpcId = pNpcId;
        IsReverse = pReverse;
        IsPolice = pAiType == NAType.Pursue;
        IsActor = pAiType == NAType.Race;
        // Speed by type: police 80, racing actor 55, reversed ordinary 25, forward ordinary 30. A
        // reversed police car or actor keeps its own speed.
        m_BaseSpeed = IsPolice ? 80f : (IsActor ? 55f : (pReverse ? 25f : 30f));

        NpcModel = AssetManager.LoadRightNow(CsvTable<Model>.GetRow(NpcModelId).AssetPath, AssetGroup.SceneElement).CreateGameObject();
        NpcModel.name = "Npc_" + pNpcId;
        NpcModel.layer = LayerMask.NameToLayer("Car");
        // ObjectData lets collision code find this NPC's id and type from any child collider
        // through GetComponentInParent.
        ObjectData tData = NpcModel.AddComponent<ObjectData>();
        tData.objectId = pNpcId;
        tData.objectType = ObjectType.Npc;
        MeshModel = ToolDispose.GetChild(NpcModel.transform, "Mesh").gameObject;
        // 材质原样保留一份: SpNPC 闪烁时换的是 renderer 的材质的 shader
        NpcMat = new Material(MeshModel.GetComponent<Renderer>().material);
        Collider = ToolDispose.GetChild(NpcModel.transform, "Box").GetComponent<Collider>();
        NPCAnimator = NpcModel.AddComponent<NPCAnim>();
        NpcModel.AddComponent<Rigidbody>();
        // Reversed cars face 180 degrees and get Dir -1 below, which also flips which side counts
        // as ahead in FrontHasCar.
        if (pReverse)
        {
            NpcModel.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        }

        moveSection = pSection.Copy();
        m_CarMove = NpcModel.AddComponent<CarMove>();
        m_CarMove.Init(m_BaseSpeed, m_BaseSpeed, HorSpeed, OnMove);
        m_CarMove.Dir = pReverse ? -1 : 1;
        // Places the car at pLen with lateral offset pHorLen, then sets Speed straight to the base
        // speed.
        m_CarMove.PrepareMove(moveSection);
        m_CarMove.SetToLen(pLen, pHorLen);
        m_CarMove.Speed = m_BaseSpeed;

        m_NpcAi = NABase.CreateNpcAi(pAiType, this);
    }

    private void OnMove(float pDisTime)
    {
        if (m_NpcAi != null)
        {
            m_NpcAi.NpcUpdate(pDisTime);
        }
        // 撞前车时(前方同车道有车)速度乘以hitNpcSpeed
        float tHitBL = hitNpcSpeed != 1f && FrontHasCar(HitNpcLen, 1 << NpcModel.layer) ? hitNpcSpeed : 1f;
        // Multiplies all three ratios: base 55 with a timed ratio of 0.5 and a hit ratio of 1.2
        // gives 33. The car search above runs only when hitNpcSpeed is not 1, and its mask matches
        // only this NPC's own layer.
        m_CarMove.MaxSpeed = m_BaseSpeed * m_SpeedBL * tHitBL;
        // 落在玩家后面太远的普通NPC删掉
        PlayerObject tPlayer = PlayerManager.GetPlayer();
        // Police and actors are kept however far back they fall. With the player at 500, an
        // ordinary NPC at 439 is deleted and one at 440 is not.
        if (!IsPolice && !IsActor && tPlayer != null && GetPosition() < tPlayer.GetPosition() - BehindLen)
        {
            NPCManager.DeleteNpc(NpcId);
        }
    }

    public float GetPosition()
    {
        return m_CarMove.Len;
    }

    /// <summary>
    /// 在当前路段上走过的长度; 路是一段直道, 与GetPosition相同
    /// </summary>
    public float LenOfCurRoad()
    {
        return m_CarMove.Len;
    }

    public float GetHorLen()
    {
        return m_CarMove.HorLen;
    }

    public void EnterHorMove(MoveType pMoveType)
    {
        // Targets the road edge on that side, minus or plus CarMove.RoadHalf, at HorSpeed.
        m_CarMove.HorMoveTo(pMoveType == MoveType.Left ? -CarMove.RoadHalf : CarMove.RoadHalf, HorSpeed);
    }

    public void HorTurn(MoveType pMoveType)
    {
        // Only the mesh yaws by 15 degrees; the root and its movement keep their heading.
        MeshModel.transform.localRotation = Quaternion.Euler(0f, pMoveType == MoveType.Left ? -15f : 15f, 0f);
    }

    public void StopHorTurn()
    {
        // Retargets the current offset at speed 0 to hold the car where it is, then clears the
        // mesh tilt.
        m_CarMove.HorMoveTo(GetHorLen(), 0f);
        MeshModel.transform.localRotation = Quaternion.Euler(Vector3.zero);
    }

    public void HorMoveTo(float pHorLen, float pSpeed)
    {
        m_CarMove.HorMoveTo(pHorLen, pSpeed);
    }

    public void SetHorHitMove(float pMove)
    {
        // Pushes the car pMove sideways at twice HorSpeed; a negative pMove pushes left.
        m_CarMove.HorMoveTo(GetHorLen() + pMove, HorSpeed * 2f);
    }

    public void StopMove()
    {
        m_CarMove.StopMove();
    }

    public void ReduceCurSpeed(float pSpeedBL)
    {
        // Scales only the current speed; MaxSpeed is left as it is.
        m_CarMove.Speed *= pSpeedBL;
    }

    /// <summary>
    /// 速度乘以pSpeedBL, 带上特效, pBackTime秒后恢复
    /// </summary>
    public void ChangeSpeedAndBack(float pSpeedBL, int pFxId, float pBackTime)
    {
        if (m_IsDie)
        {
            return;
        }
        m_SpeedBL = pSpeedBL;
        // Sets max speed without the hit ratio; the next OnMove applies the full product again.
        m_CarMove.MaxSpeed = m_BaseSpeed * pSpeedBL;
        if (pFxId > 0)
        {
            new FxLoder().LoadFx(pFxId, MeshModel.transform, pBackTime, true);
        }
        TimeManager.AddTimeBack(new TimeBackHandle(SpeedBack), 0, pBackTime, 1);
    }

    private void SpeedBack(params object[] pArgs)
    {
        // A dead NPC is left alone, since its model may already be destroyed.
        if (!m_IsDie)
        {
            m_SpeedBL = 1f;
            m_CarMove.MaxSpeed = m_BaseSpeed;
        }
    }

    /// <summary>
    /// 前方pDis内同车道有车(pLayer为车所在层的掩码)
    /// </summary>
    public bool FrontHasCar(float pDis, int pLayer)
    {
        foreach (NPCObject tNpc in NPCManager.GetAllNpc())
        {
            // Skips itself, NPCs whose model is already destroyed, and any layer outside pLayer.
            if (tNpc == this || !tNpc.NpcModel || (pLayer & (1 << tNpc.NpcModel.layer)) == 0)
            {
                continue;
            }
            // Multiplying by Dir makes "ahead" follow the direction of travel: a reversed NPC at
            // 200 sees one at 150 as 50 ahead.
            float tFront = (tNpc.GetPosition() - GetPosition()) * m_CarMove.Dir;
            // The same lane means lateral centres closer than CarWidth 2.5. Offsets 0 and 2
            // overlap; offsets 0 and 5 do not.
            if (tFront > 0 && tFront <= pDis && Mathf.Abs(tNpc.GetHorLen() - GetHorLen()) < CarWidth)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 左右两边可让的横向空间(到路边或前后pDis内最近的车), 不够一个车宽时为-1
    /// </summary>
    public void GetLeftRightDis(float pDis, ref float pLeft, ref float pRight)
    {
        // Starting room is the distance to each road edge at minus and plus RoadHalf around the
        // centre offset 0.
        float tLeft = GetHorLen() + CarMove.RoadHalf;
        float tRight = CarMove.RoadHalf - GetHorLen();
        foreach (NPCObject tNpc in NPCManager.GetAllNpc())
        {
            // Every NPC counts here, whatever its layer or direction, if it is within pDis before
            // or behind.
            if (tNpc == this || Mathf.Abs(tNpc.GetPosition() - GetPosition()) > pDis)
            {
                continue;
            }
            // A car exactly level, with tSide 0, counts as being on the right.
            float tSide = tNpc.GetHorLen() - GetHorLen();
            if (tSide < 0)
            {
                // Room up to a car on the left is the gap between centres minus one car width.
                tLeft = Mathf.Min(tLeft, -tSide - CarWidth);
            }
            else
            {
                tRight = Mathf.Min(tRight, tSide - CarWidth);
            }
        }
        // With this car at 0 and another at -4, tLeft becomes 4 - 2.5 = 1.5. That is less than
        // 2.5, so pLeft is -1.
        pLeft = tLeft >= CarWidth ? tLeft : -1;
        pRight = tRight >= CarWidth ? tRight : -1;
    }

    public void SendMissile()
    {
        MissileFire.Instance.FireMissile(FireCar.NPC);
    }

    /// <summary>
    /// 受到pAtk伤害; pHitMove 时被推向远离玩家的一侧, pDie 时直接死亡.
    /// 返回true表示NPC被撞毁(没有挡住玩家).
    /// </summary>
    public bool HitNpc(float pAtk, bool pHitMove, bool pDie)
    {
        // A dead NPC reports as destroyed, so callers do not treat it as blocking.
        if (m_IsDie)
        {
            return true;
        }
        // HP starts at 30, so an attack of 10 takes three hits (30, 20, 10, 0).
        m_Hp -= pAtk;
        if (pDie || m_Hp <= 0)
        {
            DoDie(true);
            return true;
        }
        if (pHitMove)
        {
            PlayerObject tPlayer = PlayerManager.GetPlayer();
            // Pushed away from the player: left when it is left of the player, otherwise right,
            // which includes when there is no player.
            float tSide = (tPlayer != null && GetHorLen() < tPlayer.GetHorLen()) ? -1f : 1f;
            // hitHorSpeed scales the push speed: at 0.1 the car still moves 3 units, at a tenth of
            // the speed.
            m_CarMove.HorMoveTo(GetHorLen() + tSide * HitMove, HorSpeed * 2f * hitHorSpeed);
        }
        return false;
    }

    public void DoDie(bool pShowFx)
    {
        if (m_IsDie)
        {
            return;
        }
        // Set before deleting, so a repeated call, a later hit or SpeedBack sees the NPC as dead.
        m_IsDie = true;
        if (pShowFx)
        {
            new FxLoder().LoadFx(DieFxId, NpcModel.transform, 1f);
        }
        NPCManager.DeleteNpc(NpcId);
    }

    public void Puase(bool pIsPuase)
    {
        if (m_CarMove)
        {
            m_CarMove.enabled = !pIsPuase;
        }
    }

    public void Release()
    {
        // Marks the NPC dead so pending SpeedBack calls and later hits do nothing, even when it
        // was deleted without DoDie.
        m_IsDie = true;
        if (m_NpcAi != null)
        {
            m_NpcAi.Release();
        }
        if (NpcModel)
        {
            // Unity's Destroy takes effect at the end of the frame.
            GameObject.Destroy(NpcModel);
        }
    }
}

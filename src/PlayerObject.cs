/*
 * Builds and drives the player's car. ResetPlayer creates the model on first use, then puts the
 * car back at the start with full HP and with buffs, ratios and drift cleared. OnRun turns buff
 * info, the temporary ratio and road-side friction into RoleMove limits. Left and right input
 * moves the car sideways and starts a drift on turn roads, and colliding with an NPC while
 * sprinting hands off to PlayerKinematics. Release destroys the effects and the model, so a later
 * ResetPlayer builds them again.
 */
using UnityEngine;

/// <summary>
/// 玩家的车: 沿直道(z)前进, 带横向偏移; 速度受buff, 临时倍率和擦路边影响.
/// 模型: 根节点(RoleMove, PlayerEvent, AmmunitionEvent) / CarBody(PlayerKinematics, PlayerAnimator) / Mesh.
/// </summary>
public class PlayerObject : Character
{
    public const int PlayerModelId = 100101;
    public const int SpeedLineFxId = 1050;
    private const float BaseMaxSpeed = 60f;
    private const float BaseAcc = 20f;
    private const float BaseTurnSpeed = 15f;
    private const float BaseAtk = 10f;
    private const float KillAtk = 1000000f;
    private const int BaseHP = 500;

    public GameObject CarModel;
    public GameObject CarBody;
    public GameObject MeshModel;
    public GameObject BinMoveFx;
    public PlayerAnimator playerAnimator;
    public PlayerSideWipe cPlayerSideWipe;
    public FxLoder SpeedLine;
    public MoveSection moveSection;
    public bool InTurnRoad;
    public RoadType InRoadType;
    public int HP;
    public int MaxHP = BaseHP;

    private RoleMove m_RoleMove;
    private PlayerKinematics m_Kinematics;
    private Transform m_HitPoint;
    private FxLoder m_StraightFx;
    private FxLoder m_DriftFx;
    private BuffInfo m_BuffInfo = new BuffInfo();
    private float m_SpeedTemp = 1f;
    private bool m_InDrift;
    private bool m_InTransform;
    private bool m_InHorMove;
    private MoveType m_HorMoveType;

    public void ResetPlayer(object pArgs)
    {
        // The model is built once and reused across resets; Release sets CarModel to null to force
        // a rebuild.
        if (CarModel == null)
        {
            CreateModel();
        }
        // Each reset starts from a fresh first section, at PlayerConst.StartLen, at lateral offset
        // 0 and standing still.
        moveSection = MoveSection.FirstSection();
        m_RoleMove.PrepareMove(moveSection);
        m_RoleMove.SetToLen(PlayerConst.StartLen, 0f);
        m_RoleMove.Speed = 0f;
        HP = MaxHP;
        InTurnRoad = false;
        InRoadType = RoadType.Straight;
        // InSide is static and shared, so it is cleared here as well.
        PlayerSideWipe.InSide = false;
        m_BuffInfo = new BuffInfo();
        m_SpeedTemp = 1f;
        m_InTransform = false;
        m_InHorMove = false;
        // StopDrift also switches the straight effect on and the drift effect off.
        StopDrift();
        CarModel.SetActive(true);
        // Unpauses the mover, then OnRun pushes the reset limits into it at once.
        Puase(false);
        CamerFollow.Init();
        OnRun();
    }

    private void CreateModel()
    {
        string tPath = CsvTable<Model>.GetRow(PlayerModelId).AssetPath;
        CarModel = AssetManager.LoadRightNow(tPath, AssetGroup.SceneElement).CreateGameObject();
        CarModel.name = "Player";
        CarModel.tag = "Player";
        m_Model = CarModel;
        CarBody = CarModel.transform.FindChild("CarBody").gameObject;
        MeshModel = CarBody.transform.FindChild("Mesh").gameObject;
        m_HitPoint = ToolDispose.GetChild(MeshModel.transform, "HitPoint");
        // Falls back to the mesh when there is no HitPoint child, so GetHitPonit does not return
        // null.
        if (m_HitPoint == null)
        {
            m_HitPoint = MeshModel.transform;
        }

        m_RoleMove = CarModel.AddComponent<RoleMove>();
        // The callback is null; the per-frame work comes from PlayerRun calling OnRun.
        m_RoleMove.Init(BaseMaxSpeed, BaseAcc, BaseTurnSpeed, null);
        CarModel.AddComponent<PlayerEvent>();
        CarModel.AddComponent<AmmunitionEvent>();
        // A Rigidbody is added only when the body lacks one, so one already on the prefab is kept.
        if (CarBody.GetComponent<Rigidbody>() == null)
        {
            CarBody.AddComponent<Rigidbody>();
        }
        m_Kinematics = CarBody.AddComponent<PlayerKinematics>();
        playerAnimator = CarBody.AddComponent<PlayerAnimator>();
        playerAnimator.LoadAnimator(MeshModel);
        cPlayerSideWipe = new PlayerSideWipe(MeshModel.transform);

        BinMoveFx = new GameObject("BinMoveFx");
        BinMoveFx.transform.parent = MeshModel.transform;
        BinMoveFx.transform.localPosition = Vector3.zero;
        m_StraightFx = new FxLoder();
        // Both trail effects stay loaded, and switching between them only activates one and
        // deactivates the other.
        m_StraightFx.LoadFx(PlayerConst.CarFxTypeDict[CarFxType.Straight], BinMoveFx.transform, true);
        m_DriftFx = new FxLoder();
        m_DriftFx.LoadFx(PlayerConst.CarFxTypeDict[CarFxType.Drift], BinMoveFx.transform, true);
        SpeedLine = new FxLoder();
        SpeedLine.LoadFx(SpeedLineFxId, CarModel.transform, true);
        // Speed lines start hidden; ChangeMoveBuff shows them while a max-speed bonus is present.
        SpeedLine.SetFxObjActive(false);
    }

    /// <summary>
    /// 每帧由PlayerRun调用, 把当前的速度, 加速度和转向速度交给移动组件
    /// </summary>
    public void OnRun()
    {
        // Recomputed on every call, so buff or ratio changes take effect on the next frame.
        m_RoleMove.MaxSpeed = GetTargetSpeed();
        // Flat bonus first, then percentage: base 20 with +5 and 0.2 gives (20+5)*1.2 = 30.
        m_RoleMove.Acc = (BaseAcc + m_BuffInfo.Accelerate) * (1 + m_BuffInfo.PerAccelerate);
        m_RoleMove.CornerSpeed = (BaseTurnSpeed + m_BuffInfo.TurnSpeed) * (1 + m_BuffInfo.PerTurnSpeed);
        // Published so other code can read the player's speed through PlayerManager.
        PlayerManager.playerSpeed = m_RoleMove.Speed;
    }

    public float GetTargetSpeed()
    {
        // With a max-speed bonus of 10, a percentage of 0.5 and a temporary ratio of 2, this gives
        // (60+10)*1.5*2 = 210. On the road side it is then multiplied by the friction factor.
        float tSpeed = (BaseMaxSpeed + m_BuffInfo.MaxSpeed) * (1 + m_BuffInfo.PerMaxSpeed) * m_SpeedTemp;
        if (PlayerSideWipe.InSide)
        {
            tSpeed *= PlayerSideWipe.Friction;
        }
        return tSpeed;
    }

    public float GetCurSpeed()
    {
        return m_RoleMove.Speed;
    }

    /// <summary>
    /// 临时的速度倍率, 例如飞行时为2
    /// </summary>
    public void SetCarSpeedTemp(float pSpeedTemp)
    {
        m_SpeedTemp = pSpeedTemp;
    }

    /// <summary>
    /// 当前速度乘以pSpeedBL, 0为停下
    /// </summary>
    public void ReduceCurSpeed(float pSpeedBL)
    {
        // Scales only the current speed; MaxSpeed is left as it is.
        m_RoleMove.Speed *= pSpeedBL;
    }

    /// <summary>
    /// 撞上NPC: 速度留下pSpeedBL, 漂移中断
    /// </summary>
    public void HitNpc(float pSpeedBL)
    {
        ReduceCurSpeed(pSpeedBL);
        // Any drift ends on a hit, even outside a turn.
        StopDrift();
    }

    /// <summary>
    /// 护盾或冲刺中一撞即毁
    /// </summary>
    public float GetAtk()
    {
        // Shield or sprint returns 1000000, far more than an NPC's 30 HP.
        if (BuffManager.Instnace.isShield || BuffManager.Instnace.IsSprint())
        {
            return KillAtk;
        }
        return BaseAtk;
    }

    public Transform GetHitPonit()
    {
        return m_HitPoint;
    }

    public float Position()
    {
        return m_RoleMove.Len;
    }

    public float GetPosition()
    {
        return Position();
    }

    public float GetHorLen()
    {
        return m_RoleMove.HorLen;
    }

    public bool InDrift()
    {
        return m_InDrift;
    }

    /// <summary>
    /// 模型有可变形的body且不在变形中才能变形
    /// </summary>
    public bool TryTransorm()
    {
        // Refuses while already transforming or when the mesh has no child named body;
        // StopTransorm must be called before the next transform.
        if (m_InTransform || MeshModel.transform.FindChild("body") == null)
        {
            return false;
        }
        m_InTransform = true;
        return true;
    }

    public void StopTransorm()
    {
        m_InTransform = false;
    }

    /// <summary>
    /// 经过路标: 记下路段, 按路标的路长校正位置, 车头转到路标的方向
    /// </summary>
    public void FinishMoveOneLoad(float pRoadLen, int pSectionIndex, float pAngle)
    {
        moveSection.sectionIndex = pSectionIndex;
        // Overwrites the travelled length with the marker's length, so the position matches the
        // marker exactly.
        m_RoleMove.Len = pRoadLen;
        // Sets only the root's yaw; pitch and roll become zero.
        CarModel.transform.rotation = Quaternion.Euler(0f, pAngle, 0f);
    }

    public void ChangeMoveBuff(BuffInfo pBuffInfo)
    {
        m_BuffInfo = pBuffInfo;
        // The new buff replaces the old one completely; speed lines show for any positive flat or
        // percentage max-speed bonus.
        SpeedLine.SetFxObjActive(pBuffInfo.MaxSpeed > 0 || pBuffInfo.PerMaxSpeed > 0);
    }

    /// <summary>
    /// 超过(落在身后)的同向NPC算一次超车
    /// </summary>
    public void CheckOverTake()
    {
        foreach (NPCObject tNpc in NPCManager.GetAllNpc())
        {
            // Counts only forward, non-police NPCs that are not yet counted and are strictly
            // behind the player; actors count too.
            if (!tNpc.beOverTake && !tNpc.IsReverse && !tNpc.IsPolice && tNpc.GetPosition() < Position())
            {
                OverTakeCar.TryOverTake(tNpc.NpcId);
            }
        }
    }

    /// <summary>
    /// 冲刺中撞上NPC时跳过它
    /// </summary>
    public void CollisionEnter(Collision pCollision)
    {
        ObjectData tData = pCollision.gameObject.GetComponentInParent<ObjectData>();
        // Needs an ObjectData marked Npc on the object or a parent; the overtake trigger box
        // itself is ignored.
        if (tData == null || tData.objectType != ObjectType.Npc || pCollision.gameObject.name.Equals(CarConst.OverTakeBox))
        {
            return;
        }
        // The jump over an NPC starts only during a sprint and never while already lifting or
        // jumping.
        if (BuffManager.Instnace.IsSprint() && !m_Kinematics.IsLifting && !m_Kinematics.IsJumping)
        {
            m_Kinematics.OnColldEnter(tData.gameObject);
            playerAnimator.PlayJumpAnim(null);
        }
    }

    /// <summary>
    /// 离开路边时停止摩擦
    /// </summary>
    public void CollisionExit(Collision pCollision)
    {
        // Any object whose name starts with RoadSide counts as the road side.
        if (pCollision.gameObject.name.StartsWith("RoadSide"))
        {
            playerAnimator.StopFrictionAnim();
            cPlayerSideWipe.StopFx();
        }
    }

    /// <summary>
    /// 按下左右: 向该侧横移; 在弯道中开始漂移
    /// </summary>
    public void DownLeftRight(MoveType pMoveType)
    {
        m_InHorMove = true;
        m_HorMoveType = pMoveType;
        // Targets the road edge on that side at the current corner speed, which OnRun derives from
        // buffs.
        m_RoleMove.HorMoveTo(pMoveType == MoveType.Left ? -CarMove.RoadHalf : CarMove.RoadHalf, m_RoleMove.CornerSpeed);
        // Drift starts only while on a turn road and only if not already drifting.
        if (InTurnRoad && !m_InDrift)
        {
            m_InDrift = true;
            m_StraightFx.SetFxObjActive(false);
            m_DriftFx.SetFxObjActive(true);
        }
    }

    /// <summary>
    /// 松开左右: 停止横移和漂移
    /// </summary>
    public void UpLeftRight(MoveType pMoveType)
    {
        // Releasing a key that is not the active direction is ignored, so letting go of left while
        // right is held keeps the car moving right.
        if (!m_InHorMove || m_HorMoveType != pMoveType)
        {
            return;
        }
        m_InHorMove = false;
        // Holds the current lateral offset with speed 0, ending the sideways move in place.
        m_RoleMove.HorMoveTo(GetHorLen(), 0f);
        StopDrift();
    }

    public void StopDrift()
    {
        m_InDrift = false;
        m_StraightFx.SetFxObjActive(true);
        m_DriftFx.SetFxObjActive(false);
    }

    public void Puase(bool pIsPuase)
    {
        m_RoleMove.enabled = !pIsPuase;
    }

    public void Release()
    {
        m_StraightFx.DestroyFx();
        m_DriftFx.DestroyFx();
        SpeedLine.DestroyFx();
        cPlayerSideWipe.StopFx();
        if (CarModel)
        {
            GameObject.Destroy(CarModel);
        }
        // Cleared so the next ResetPlayer creates a new model, since Destroy only takes effect at
        // the end of the frame.
        CarModel = null;
    }
}

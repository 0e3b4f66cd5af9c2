/*
 * Spawns one missile. Fire loads model row 100302 asynchronously; once it is loaded, a
 * MissileEvent is attached to "missileA" and an EfffectDestroy with DesTime 3.0 is added to the
 * model. Player missiles start on the player's move section at the player car's position and lock
 * onto NPCs. Other missiles start at a random NPC actor's road position and lock onto the player.
 * Motion comes from a CarMove set up with MissileData speeds.
 */
using UnityEngine;

public class MissileObj
{
    private GameObject m_MissileMod;
    private CarMove m_CarMove;

    private int m_ModId;
    private FireCar m_FireCar;

    private MissileLockType m_LockType;
    private MissileData m_MissileData = new MissileData();
    public void Fire(FireCar car)
    {
        m_FireCar = car;

        m_ModId = 100302;

        string path = CsvTable<Model>.GetRow(m_ModId).AssetPath;
        AssetManager.LoadAsync(this, path, FinishLoadMissile, AssetGroup.SceneElement);
    }

    private void FinishLoadMissile(AssetResOut pAssetResout, params object[] pArgs)
    {
        m_MissileMod = pAssetResout.CreateGameObject();
        // If creation fails, m_MissileMod stays null and later lock calls do nothing, because
        // RefleshLockObj checks it.
        if (m_MissileMod == null)
            return;

        var tColObj = m_MissileMod.transform.FindChild("missileA").gameObject;
        var tMissileEvent = tColObj.AddComponent<MissileEvent>();
        tMissileEvent.fireCar = m_FireCar;

        // 加上导弹自动销毁组件
        m_MissileMod.AddComponent<EfffectDestroy>().DesTime = 3.0f;

        if (m_FireCar == FireCar.Player)
        {
            MissMove();
        }
        else
        {
            MissMoveFromNpc();
        }
    }

    public void MissMove()
    {
        PlayerObject player = PlayerManager.GetPlayer();

        m_MissileMod.transform.rotation = Quaternion.Euler(0, 0, 0);

        // Speeds are recomputed from the player's target speed at launch, for NPC-fired missiles
        // as well.
        m_MissileData.Init();

        m_CarMove = m_MissileMod.AddComponent<CarMove>();
        m_CarMove.Init(m_MissileData.MaxSpeed,m_MissileData.Acc,m_MissileData.CornerSpeed,null);

        MoveSection tmoveSection = PlayerManager.GetPlayer().moveSection.Copy();

        m_MissileMod.transform.position = tmoveSection.LinkTm.parent.position;

        m_CarMove.PrepareMove(tmoveSection);

        // Moves the missile along the track to the player car's current position.
        m_CarMove.FitToPosition(PlayerManager.GetPlayer().CarModel.transform.position);
    


        // Applies a lock that was requested while the model was still loading; the unconditional
        // LockNpc below then sets the NPC lock.
        if (m_LockType != MissileLockType.none)
        {
            RefleshLockObj();
        }
        
		LockNpc();
    }

    public void MissMoveFromNpc()
    {
        NPCObject npc = NPCManager.GetRandomActor();

        m_MissileMod.transform.rotation = Quaternion.Euler(0, 0, 0);

        m_MissileData.Init();

        m_CarMove = m_MissileMod.AddComponent<CarMove>();
        m_CarMove.Init(m_MissileData.MaxSpeed,m_MissileData.Acc,m_MissileData.CornerSpeed,null);

        MoveSection tmoveSection = npc.moveSection.Copy();

        m_MissileMod.transform.position = tmoveSection.LinkTm.parent.position;

        m_CarMove.PrepareMove(tmoveSection);

        // Places the missile at the NPC's distance along the road and at its horizontal offset.
        m_CarMove.SetToLen(npc.LenOfCurRoad(), npc.GetHorLen());

        if (m_LockType != MissileLockType.none)
        {
            RefleshLockObj();
        }

        LockPlayer();
    }

    public void LockPlayer()
    {
        m_LockType = MissileLockType.player;

        RefleshLockObj();
    }

    public void LockNpc()
    {
        m_LockType = MissileLockType.npc;

        RefleshLockObj();
    }

    private void RefleshLockObj()
    {
        if (m_MissileMod == null)
            return;

        // The model's first child is the object handed to LockCar; a lock type of none does
        // nothing.
        GameObject fxObj = m_MissileMod.transform.GetChild(0).gameObject;

        if (m_LockType == MissileLockType.npc)
        {
            LockCar.LockNpc(fxObj);
        }
        else if (m_LockType == MissileLockType.player)
        {
            LockCar.LockPlayer(fxObj);
        }
    }

}

/*
 * Handles a missile collision based on who fired it: player missiles affect NPC racers, and any
 * other missile affects the player. A target without a shield loses speed, spins and gets a hit
 * effect. A shielded target instead shows two break effects and has its shield ended. The
 * missile's parent object is destroyed once a hit has been handled.
 */
using UnityEngine;

public class MissileEvent : MonoBehaviour
{
    private Shader m_RepShader;
    private float m_Time = 0.2f;
    private string m_Shader = "Transparent/Diffuse";
    private Material m_CurMat;
    private Transform m_MatTrans;

    Holoville.HOTween.Tweener m_Teweener;

    private GameObject m_TimerObj;

    public FireCar fireCar;

    void OnCollisionEnter(Collision pCollision)
    {
        if (fireCar == FireCar.Player)
        {
            CollideNpc(pCollision);
        }
        else
        {
            CollidePlayer(pCollision);
        }
    }

    void CollideNpc(Collision pCollision)
    {
        // Uses the root of whatever was hit, so any child collider of a car resolves to the same
        // ObjectData.
        var data = pCollision.gameObject.transform.root.GetComponent<ObjectData>();
        if (data == null)
            return;

        // Anything not tagged as an NPC car is ignored, and the missile keeps flying.
        if (data.objectType == Config.CarTagNPC)
        {
            var npcObject = NPCManager.GetNpcObject(data.objectId);
            // Only NPCs marked IsActor take the hit and consume the missile; other NPCs are sent
            // DoDie(true) and the missile survives.
            if (npcObject != null && npcObject.IsActor)
            {
                // The shield check uses a single BuffManager flag, not a per-NPC state.
                if (!BuffManager.Instnace.isNpcShield)
                {
                    HUDRoot.Instance.Play(RaceMissileType.Hit, PlayerManager.GetPlayer().GetHitPonit());
                    npcObject.NPCAnimator.PlayRotateAnim();
                    npcObject.ReduceCurSpeed(0.1f);

                    //被火箭炮击中的特效
                    FxLoder tFxLoder = new FxLoder();
                    tFxLoder.LoadFx(2022, npcObject.MeshModel.transform, 1f,true);
                }
                else
                {
                    //护盾碎裂
                    FxLoder tFxLoder1 = new FxLoder();
                    tFxLoder1.LoadFx(1032, npcObject.MeshModel.transform, 1f,true);
                    FxLoder tFxLoder2 = new FxLoder();
                    tFxLoder2.LoadFx(1033, npcObject.MeshModel.transform, 1f,true);
                 
                    if (BuffManager.Instnace.NpcShield != null)
                    {
                        BuffManager.Instnace.NpcShield.ShieldEnd(null);
                    }
                }

                // This component sits on the "missileA" child added by MissileObj, so the parent
                // is the whole missile model.
                Destroy(transform.parent.gameObject);
                
            }
                
            else if (npcObject != null)
            {
                // 这里会导致火花暗掉
                npcObject.DoDie(true);
            }
        }
    }

    void CollidePlayer(Collision pCollision)
    {
        // Any object whose root has a RoleMove counts as the player; the player itself is then
        // taken from PlayerManager.
        RoleMove roleMove = pCollision.gameObject.transform.root.GetComponent<RoleMove>();
        if (roleMove == null)
            return;

        var player = PlayerManager.GetPlayer();

        // With a shield, the player keeps their speed and the HUD shows Block instead of Hit.
        if (BuffManager.Instnace.isShield)
        {
            HUDRoot.Instance.Play(RaceMissileType.Block, player.GetHitPonit());

            //被火箭炮击中护盾碎裂

            FxLoder tFxLoder1 = new FxLoder();
            tFxLoder1.LoadFx(1032, player.MeshModel.transform, 1f,true);
            FxLoder tFxLoder2 = new FxLoder();
            tFxLoder2.LoadFx(1033, player.MeshModel.transform, 1f,true);

            if (BuffManager.Instnace.RaceShield != null)
            {
                BuffManager.Instnace.RaceShield.DestroyFx();
            }
        }
        else
        {
            player.ReduceCurSpeed(0.1f);
            player.playerAnimator.PlayRotateAnim(null,null);

            //被火箭炮击中的特效
            FxLoder tFxLoder = new FxLoder();
            tFxLoder.LoadFx(2022, player.MeshModel.transform,1f,true);
        }

        Destroy(transform.parent.gameObject);
    }

    private void Kill(object args)
    {
        Destroy(transform.parent.gameObject);
    }
}

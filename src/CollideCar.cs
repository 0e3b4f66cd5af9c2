/*
 * Dispatches the car's collisions using the ObjectData found on the hit object or its parents.
 * Monsters go to CollideMonster and NPCs go to CollideNpc, while overtake boxes and phantom passes
 * count as overtakes instead of hits.
 */
using UnityEngine;

public class CollideCar : ICollide
{
    private CollideNpc m_CollideNpc;
    private CollideMonster m_CollideMonster;
    public CollideCar()
    {
        m_CollideNpc = new CollideNpc();
        m_CollideMonster = new CollideMonster();
    }

    public void Collide(params object[] args)
    {
        Collision collison = (Collision)args[0];

        ObjectData objData = collison.gameObject.GetComponentInParent<ObjectData>();
        if (objData == null)
        {
            return;
        }
        // Overtake boxes are hidden on contact regardless of what follows, and they never reach
        // the hit handlers below.
        bool overTake = collison.gameObject.name.Equals(CarConst.OverTakeBox);
        if (overTake)
        {
            NPCManager.HideOverTake(collison.gameObject);
        }
        // Outside a sprint and with param 0, phantom turns the contact into an overtake and
        // disables the NPC's collider so it cannot be hit again.
        if (!BuffManager.Instnace.IsSprint() && objData.param == 0)
        {
            if (BuffManager.Instnace.isPhantom)
            {
                OverTakeCar.TryOverTake(objData.objectId);
                NPCObject tNpcObject = NPCManager.GetNpcObject(objData.objectId);
                if (tNpcObject == null)
                {
                    return;
                }
                tNpcObject.Collider.enabled = false;
                return;
            }
            else if (overTake)
            {
                OverTakeCar.TryOverTake(objData.objectId);
                return;
            }
        }

        if (overTake)
        {
            return;
        }
        if (objData.objectType == ObjectType.Monster)
        {
            m_CollideMonster.Execute(objData.objectId);
        }
        else if (objData.objectType == ObjectType.Npc)
        {
            GameObject thisColliderObj = null;
            // The car's own collider from the first contact, or null when there is none, lets
            // CollideNpc tell head hits apart.
            if (collison.contacts.Length > 0)
            {
                thisColliderObj = collison.contacts[0].thisCollider.gameObject;
            }
            m_CollideNpc.Execute(objData, thisColliderObj);
        }
    }
}

/*
 * Forwards collisions with objects tagged MonsterBullet to the AmmunitionEvent given at
 * construction; args[0] must be the Collision.
 */
using UnityEngine;

public class CollideAmmunition : ICollide
{
    private AmmunitionEvent m_AmmunitionEvent;
    public CollideAmmunition(AmmunitionEvent ammunitionEvent)
    {
        m_AmmunitionEvent = ammunitionEvent;
    }

    public void Collide(params object[] args)
    {
        Collision pCollision = (Collision)args[0];
        if (pCollision.gameObject.CompareTag("MonsterBullet"))
        {
            m_AmmunitionEvent.DoAmmunitionEvent(pCollision);
        }
    }
}

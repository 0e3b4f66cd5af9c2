/*
 * Passes collisions with objects tagged Prop to PropEvent; args[0] must be the Collision.
 */
using UnityEngine;

public class CollideProp : ICollide
{
    public CollideProp()
    {
    }

    public void Collide(params object[] args)
    {
        Collision pCollision = (Collision)args[0];
        if (pCollision.gameObject.CompareTag("Prop"))
        {
            PropEvent.DoPropEvent(pCollision.gameObject);
        }
    }
}

/*
 * Routes the car's collisions. On enter it passes each collision to the current player, then to
 * the car, prop and road-object handlers, and in war to an ammunition handler; on exit it passes
 * it to the player and the exit handler.
 */
using UnityEngine;

public class PlayerEvent : MonoBehaviour
{
	private CollideCar m_CollideCar;
	private CollideProp m_CollideProp;
	private CollideRoadObject m_CollideRoadObject;
	private CollideAmmunition m_CollideAmmunition;
	private CollideExit m_CollideExit;

	void Start()
	{
		m_CollideCar = new CollideCar();
		m_CollideProp = new CollideProp();
		m_CollideRoadObject = new CollideRoadObject();
		m_CollideExit = new CollideExit();
	}

	void OnCollisionEnter(Collision pCollision)
	{
		// Handlers are built in Start, so collisions before Start are ignored.
		if(m_CollideCar == null)
		{
			return;
		}
		if(!pCollision.gameObject.activeInHierarchy)
		{//没激活
			return;
		}
		if(PlayerManager.GetPlayer() != null)
		{
			PlayerManager.GetPlayer().CollisionEnter(pCollision);
		}
		m_CollideCar.Collide(pCollision);
		m_CollideProp.Collide(pCollision);
		m_CollideRoadObject.Collide(pCollision, true);
		if(GKManager.InWar)
		{
			if(m_CollideAmmunition == null)
			{
				// Built lazily from an AmmunitionEvent on this object; if there is none, the field
				// stays null and the error repeats on each war collision.
				AmmunitionEvent colliderEvent = GetComponent<AmmunitionEvent>();
				if(colliderEvent == null)
                {
					Debug.LogError(" AmmunitionEvent not found");
					return;
				}
				m_CollideAmmunition = new CollideAmmunition(colliderEvent);
			}
			m_CollideAmmunition.Collide(pCollision);
		}
	}

	void OnCollisionExit(Collision pCollision)
	{
		if(PlayerManager.GetPlayer() != null)
		{
			PlayerManager.GetPlayer().CollisionExit(pCollision);
			m_CollideExit.Collide(pCollision);
		}
	}
}

/*
 * On leaving contact with an object whose name starts with RoadSide, clears the player's side-wipe
 * state and, outside special sections, fires CollideRoadSideExit; does nothing when there is no
 * player.
 */
using UnityEngine;

public class CollideExit : ICollide
{
    public CollideExit()
    {
    }

    public void Collide(params object[] args)
    {
        Collision collison = (Collision)args[0];
        string tName = collison.gameObject.name;

        if (tName.StartsWith("RoadSide"))
        {
            PlayerObject player = PlayerManager.GetPlayer();
            if (player == null)
            {
                return;
            }
            PlayerSideWipe.CollideRoadSide(false);
            if (!SectionMgr.inSpecial)
            {
                EventManager.TriggerEvent(EventKey.CollideRoadSideExit, false);
            }
        }
    }
}

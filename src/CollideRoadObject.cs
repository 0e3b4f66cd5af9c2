/*
 * Reacts to road marker objects by their names, taking the Collision in args[0] and an is-player
 * flag in args[1]. Turn entry and exit markers set the player's turn state and road type. RoadSide
 * contacts start the side-wipe friction feedback, and RoadMark objects switch tunnel and bridge
 * camera states and report progress along the road. Most markers are deactivated on contact so
 * each one fires once.
 */
using UnityEngine;


public class CollideRoadObject : ICollide
{
    public CollideRoadObject()
    {
    }
    public void Collide(params object[] args)
    {
        Collision collison = (Collision)args[0];
        bool isPlayer = (bool)args[1];
        string tName = collison.gameObject.name;
        if (tName.Equals("RoadMiddle"))
        {
            collison.gameObject.SetActive(false);
        }
        else if (tName.Equals("EnterTurn"))
        {
            collison.gameObject.SetActive(false);
            // The marker's parent must carry a SceneSet; its road type is the fallback when the
            // marker has no TurnData.
            SceneSet set = collison.transform.parent.gameObject.GetComponent<SceneSet>();
            PlayerObject tPlayerObject = PlayerManager.GetPlayer();
            if (tPlayerObject == null)
            {
                return;
            }
            TurnData turnData = collison.gameObject.GetComponent<TurnData>();
            tPlayerObject.InTurnRoad = true;
            if (turnData != null)
            {
                tPlayerObject.InRoadType = turnData.roadType;
            }
            else
            {
                tPlayerObject.InRoadType = set.roadType;
            }

            if (set.canDrift && GirlVoiceControl.instance != null)
            {
                GirlVoiceControl.instance.Speak(GirlVoiceType.RuWanDao);
            }
        }
        else if (tName.Equals("LevelTurn"))
        {
            collison.gameObject.SetActive(false);
            PlayerObject tPlayerObject = PlayerManager.GetPlayer();
            if (tPlayerObject == null)
            {
                return;
            }
            tPlayerObject.InTurnRoad = false;
            tPlayerObject.InRoadType = RoadType.Straight;
        }
        else if (tName.StartsWith("RoadSide"))
        {
            // Side contacts count only while a current GK object exists.
            if (GKManager.CurGKObject() == null)
            {
                return;
            }
            ToolDispose.Vibrate();
            PlayerObject player = PlayerManager.GetPlayer();
            if (player == null)
            {
                return;
            }
            PlayerSideWipe.CollideRoadSide(true);
            player.cPlayerSideWipe.PlayFx();
            player.playerAnimator.PlayFrictionAnim();
            if (!SectionMgr.inSpecial)
            {
                EventManager.TriggerEvent(EventKey.CollideRoadSideEnter, false);
            }

            // Impact audio stays silent while GKManager.InWar is true.
            if (!GKManager.InWar)
            {
                AudioManager.Instance.PlayAudio(Config.ImpactAudio);
            }
        }
        else if (tName.Equals("RoadMark"))
        {
            if (isPlayer)
            {
                // Parent names containing TUNNEL or BRIDGE, in any case, mark those sections. Only
                // the first matching transition applies per mark, and tunnels are checked before
                // bridges. StatusCameraUpOrDown becomes 2 on entering a tunnel or leaving a
                // bridge, and 1 the other way round.
                if (CamerFollow.isInTunnel && !collison.gameObject.transform.parent.name.ToUpper().Contains("TUNNEL"))
                {
                    CamerFollow.StatusCameraUpOrDown = 1;
                    CamerFollow.isInTunnel = false;
                    Debug.Log("Go out the tunnel!");
                }
                else if (!CamerFollow.isInTunnel && collison.gameObject.transform.parent.name.ToUpper().Contains("TUNNEL"))
                {
                    CamerFollow.StatusCameraUpOrDown = 2;
                    CamerFollow.isInTunnel = true;
                    Debug.Log("Go into the tunnel!");
                }
                else if (CamerFollow.isInBridge && !collison.gameObject.transform.parent.name.ToUpper().Contains("BRIDGE"))
                {
                    CamerFollow.StatusCameraUpOrDown = 2;
                    CamerFollow.isInBridge = false;
                    Debug.Log("Go out the bridge!");
                }
                else if (!CamerFollow.isInBridge && collison.gameObject.transform.parent.name.ToUpper().Contains("BRIDGE"))
                {
                    CamerFollow.StatusCameraUpOrDown = 1;
                    CamerFollow.isInBridge = true;
                    Debug.Log("Go into the bridge!");
                }
            }

            // This part runs for any collider, not just the player, and needs a ScenePoint on the
            // mark.
            collison.gameObject.SetActive(false);
            ScenePoint tScenPoint = collison.gameObject.GetComponent<ScenePoint>();
            float tAngle = collison.gameObject.transform.eulerAngles.y;

            // Reports the mark's road length, its section index and its world yaw.
            PlayerManager.GetPlayer().FinishMoveOneLoad(tScenPoint.RoadLen, tScenPoint.sectionIndex, tAngle);
        }
    }
}

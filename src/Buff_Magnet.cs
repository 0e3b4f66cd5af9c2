/*
 * Magnet buff that sets BuffManager's isMagnet flag and enables a trigger child named "magnet"
 * under the player car. On first use that child is built on the Magnet layer with a BoxCollider
 * and KeepPositionSteady. Ending clears the flag and deactivates the child. KeepPositionSteady
 * pins an object's world y to its root's y on every frame.
 */
using UnityEngine;
//磁铁功能
public class KeepPositionSteady : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Keeps its own x and z but takes the root's world y, so changes in the heights of the
        // parents in between are cancelled.
        gameObject.transform.position = 
            new Vector3(gameObject.transform.position.x,gameObject.transform.root.position.y,gameObject.transform.position.z);
    }
}

public class Magnet : BuffEffect
{
    public GameObject m_PlayerCar;
    public Magnet()
    {
        m_PlayerCar = PlayerManager.GetPlayer().CarBody;
    }
    public override void OnStart()
    {
        BuffManager.Instnace.isMagnet = true;

        // An existing "magnet" child is reused, so repeated starts don't add extra colliders.
        Transform t = ToolDispose.GetChild(m_PlayerCar.transform, "magnet");

        if (t == null)
        {

            GameObject go = new GameObject();
            go.transform.parent = m_PlayerCar.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.rotation = m_PlayerCar.transform.rotation;
            go.transform.localScale = Vector3.one;

            go.layer = LayerMask.NameToLayer("Magnet");
            go.name = "magnet";
            go.SetActive(false);

            BoxCollider bc = go.AddComponent<BoxCollider>();
            // The box is 20 wide, 1 tall and 8 deep, centred at local z 4, so it spans local z 0
            // to 8 ahead of the car.
            bc.size = new Vector3(20f, 1f, 8f);
            bc.center = new Vector3(0f, 0.7f, 4f);
            bc.isTrigger = true;
            go.SetActive(true);
            go.AddComponent<KeepPositionSteady>();//在运动时保持高度不变
        }
        else
        {
            t.gameObject.SetActive(true);
        }
    }

    public override void OnEnd()
    {
        BuffManager.Instnace.isMagnet = false;

        // The car is captured in the constructor, so if it has since been destroyed, only the flag
        // is reset.
        if (m_PlayerCar == null)
        {
            return;
        }

        Transform t = ToolDispose.GetChild(m_PlayerCar.transform, "magnet");

        if (t != null)
        {
            t.gameObject.SetActive(false);
        }
    }
}

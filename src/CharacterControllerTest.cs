/*
 * Drives a CharacterController forward along its facing at a fixed speed and keeps it following a
 * road surface. Each frame it samples the road height under the object and one step ahead with a
 * downward raycast on the RoadGround layer. A rise ahead pitches the object up and shortens the
 * move by the slope's cosine; otherwise the pitch is reset to zero. After the controller moves,
 * the height is rewritten from the pre-move height and the slope, so the object climbs along the
 * sampled incline.
 */
using UnityEngine;

public class CharacterControllerTest : MonoBehaviour {

    Vector3 m_FrontDirection;
    Vector3 m_MoveDirection;
    CharacterController m_CharacterController;
    /// <summary>
    /// Forward speed in units per second; it also sets how far ahead the road is sampled each
    /// frame.
    /// </summary>
    [SerializeField] private float m_ChangeSpeed = 120f;

    private CollisionFlags collisionFlags;
    float m_HeadPos = 0;
    public BoxCollider boxCol;
    bool isClimb = false;
    float mClimb_y = 0;

    // Use this for initialization
    void Start () {

        m_FrontDirection = new Vector3(0 , 0 , 1);
        m_CharacterController = GetComponent<CharacterController>();
        if (m_CharacterController == null)
        {
            m_CharacterController = gameObject.AddComponent<CharacterController>();
            m_CharacterController.center = new Vector3(0, 0.5f, 0);  //相对于父节点的偏移量
            m_CharacterController.radius = 0.5f;
            m_CharacterController.height = 0.5f;
        }
        // Applied both to a controller that was found and to one that was just added.
        m_CharacterController.stepOffset = 1.5f;
        m_CharacterController.slopeLimit = 35;

    }
	
	// Update is called once per frame
	void Update () {

        m_MoveDirection = transform.TransformDirection(m_FrontDirection);

        // The sample point is one frame's travel ahead: a speed of 120 at 0.02 s per frame looks
        // 2.4 units forward.
        Vector3 tForwardPos = transform.position + transform.rotation * Vector3.forward * m_ChangeSpeed * Time.deltaTime;
        tForwardPos.y = SampleHeight(tForwardPos ,LayerMask.NameToLayer("RoadGround"));

        Vector3 tBackPos = transform.position;
        Vector3 tOldPos = transform.position;
        tBackPos.y = SampleHeight(transform.position, LayerMask.NameToLayer("RoadGround"));
        Debug.DrawLine(tBackPos, tForwardPos ,Color.red);

        float tMoveMagnitude = m_ChangeSpeed;
        float tClimbAngle = 0;
        float tClimb_y = tForwardPos.y - tBackPos.y;
        float tClimb_xz = new Vector2(tForwardPos.x - tBackPos.x, tForwardPos.z - tBackPos.z).magnitude;
        // Only a rise counts, so level or falling ground leaves tClimbAngle at 0. Example: a 0.24
        // rise over 2.4 units gives atan(0.1) ≈ 5.7 degrees and a speed of 120·cos ≈ 119.4.
        if (tClimb_y > 0.001f)
        {
            isClimb = true;
            tClimbAngle = Mathf.Atan(tClimb_y / tClimb_xz) * Mathf.Rad2Deg;
            Debug.Log("tClimbAngle:" + tClimbAngle);
            transform.localRotation = Quaternion.Euler(new Vector3(-tClimbAngle , transform.eulerAngles.y , transform.eulerAngles.z));
            tMoveMagnitude = tMoveMagnitude * Mathf.Cos(tClimbAngle * Mathf.Deg2Rad);
        }
        else
        {
            isClimb = false;
            transform.localRotation = Quaternion.Euler(new Vector3(-tClimbAngle, transform.eulerAngles.y, transform.eulerAngles.z));
        }

       
        m_MoveDirection *= tMoveMagnitude;
        m_MoveDirection *= Time.deltaTime;

        collisionFlags = m_CharacterController.Move(m_MoveDirection);

        float tVMagnitude = Vector3.Magnitude(m_CharacterController.velocity);
        float tMagnitude = Vector3.Magnitude(m_MoveDirection);

        Vector3 tPos = transform.position;
        // A height of exactly zero is left where the controller placed it.
        if (tPos.y != 0)
        {
            Vector3 tNewPos = transform.position;
            if (isClimb)
            {
                // The height gain is the horizontal distance actually moved times the slope
                // tangent, added to the height from before Move.
                float tLen = new Vector2(m_CharacterController.velocity.x, m_CharacterController.velocity.z).magnitude * Time.deltaTime;
                float tClimb_y1 = Mathf.Tan(tClimbAngle *  Mathf.Deg2Rad) * tLen;
                tNewPos.y = tOldPos.y + tClimb_y1;
            }
            else
            {
                tNewPos.y = tOldPos.y;
            }
            transform.position = tNewPos;
        }

    }

    /// <summary>
    /// Casts from 20 units above the point straight down for 100 units on the given layer only. It
    /// returns the hit height only for objects tagged Player or RoadGround, and -1 on a miss or any
    /// other tag.
    /// </summary>
    public static float SampleHeight(Vector3 point,  int layer)
    {
        Vector3 tOrign = point;
        tOrign.y = tOrign.y + 20;


        Ray ray = new Ray(tOrign, Vector3.down);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit ,100f, (1 << layer)))
        {
            Debug.Log("hit.collider.gameObject.layer: " + hit.collider.gameObject.layer + " hit.collider.gameObject.tag : " + hit.collider.gameObject.tag);

            if (hit.collider.gameObject.tag == "Player" || hit.collider.gameObject.tag == "RoadGround")
            {
                if (hit.collider.gameObject.tag == "Player")
                {
                    Debug.DrawLine(tOrign, hit.point ,Color.white);
                }
                else if (hit.collider.gameObject.tag == "RoadGround")
                {
                    Debug.DrawLine(tOrign, hit.point ,Color.blue);
                }
                return hit.point.y;
            }
                
        }

        return -1;

    }

}

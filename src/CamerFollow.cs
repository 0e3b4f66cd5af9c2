/*
 * Places the camera in LateUpdate at a fixed offset from the player's car, plus an eased extra
 * height, an eased pull-back and the current shake offset. Other code drives it through static
 * state: each StatusCameraUpOrDown request is consumed once, and StartMove/StopMove set the
 * pull-back target.
 */
using UnityEngine;

/// <summary>
/// 主相机跟随玩家车. 进出隧道和桥时相机升降一段, StartMove 时相机拉远.
/// </summary>
public class CamerFollow : MonoBehaviour
{
    public static bool isInTunnel;
    public static bool isInBridge;
    /// <summary>
    /// 0 不动, 1 相机升高一段, 2 相机降低一段; 执行后回到0
    /// </summary>
    public static int StatusCameraUpOrDown;

    private static bool m_IsMove;
    private static readonly Vector3 Offset = new Vector3(0f, 3.5f, -7f);
    private const float UpDownHeight = 1.5f;
    private const float MoveBack = 2f;
    private const float ChangeSpeed = 3f;

    private float m_TargetHeight;
    private float m_Height;
    private float m_Back;

    public static void Init()
    {
        isInTunnel = false;
        isInBridge = false;
        StatusCameraUpOrDown = 0;
        m_IsMove = false;
        Camera tCamera = Camera.main;
        if (tCamera != null && tCamera.GetComponent<CamerFollow>() == null)
        {
            // Added only when missing, so repeated Init calls don't stack followers.
            tCamera.gameObject.AddComponent<CamerFollow>();
        }
    }

    public static void StartMove()
    {
        m_IsMove = true;
    }

    public static void StopMove()
    {
        m_IsMove = false;
    }

    void LateUpdate()
    {
        if (StatusCameraUpOrDown != 0)
        {
            // Each request shifts the target by 1.5, so two rises in different frames leave it 3
            // higher.
            m_TargetHeight += StatusCameraUpOrDown == 1 ? UpDownHeight : -UpDownHeight;
            StatusCameraUpOrDown = 0;
        }
        float tStep = ChangeSpeed * Time.deltaTime;
        // Clamping the target into a window one step around the current value moves it at most 3
        // per second. With 0.02 s frames the step is 0.06, so a 1.5 rise takes 25 frames.
        m_Height = Mathf.Clamp(m_TargetHeight, m_Height - tStep, m_Height + tStep);
        m_Back = Mathf.Clamp(m_IsMove ? MoveBack : 0f, m_Back - tStep, m_Back + tStep);

        PlayerObject tPlayer = PlayerManager.GetPlayer();
        if (tPlayer == null || !tPlayer.CarModel)
        {
            return;
        }
        transform.position = tPlayer.CarModel.transform.position + Offset + new Vector3(0f, m_Height, -m_Back) + CameraEffectMgr.Instance.GetShake(gameObject);
    }
}

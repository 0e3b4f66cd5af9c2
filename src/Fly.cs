/*
 * Fly buff that lifts the player car into steady flight and later lowers it back. The constructor
 * caches the car root, body and main camera, plus the mesh's Box, BoxHead and shadow children with
 * their starting world y and local positions. OnStart loads a wing and schedules BeginFlying,
 * which adds components that scale the body, raise the body and camera, and keep the children's
 * heights following the scale. When the scale tween finishes, EndToTop pins the children and
 * raises the car speed. OnEnd either reverses all of this and schedules ResetPos, or, when
 * isEndFinished is set, tears down at once through EndOnFinish.
 */
using UnityEngine;
using System;

//飞行功能
public class Fly : BuffEffect
{
    /// <summary>
    /// Loads the wing model at start; the loader either releases the wing in ResetPos or clears it
    /// in ClearWing.
    /// </summary>
    LoadWeaponModelInUI m_WeaponLoader;

    //飞行需要监视的物体
    GameObject m_PlayerCar;
    GameObject m_PlayerCarBody;
    GameObject m_PlayerMainCamera;
    Transform m_PlayerCarBodyMesh;
    GameObject m_Box;
    float mBoxY;
    Vector3 vBoxLocalPosition;
    GameObject m_BoxHead;
    float mBoxHeadY;
    Vector3 vBoxHeadLocalPosition;
    GameObject m_Shadow;
    float mBoxShadowY;
    Vector3 vShadowLocalPosition;

    TweenScale sacleTween;//伸缩的动画组件
    UpDownMove moveUpDownCarbody;//车身上下移动脚本
    UpDownMove moveUpDownMainCamera;//相机上下移动脚本
    ChangeHeightByScale csBox;
    ChangeHeightByScale csBoxHead;
    ChangeHeightByScale csShadow;

    /// <summary>
    /// Phase flags are static and shared by all instances. isInFly runs from OnStart until
    /// teardown, isInUpOrDown is set during rise or descent, and isInFlySteady runs from reaching
    /// the top until OnEnd.
    /// </summary>
    public static bool isInUpOrDown;
    public static bool isInFly;
    public static bool isInFlySteady;
    /// <summary>
    /// Reset to false by each constructor; when it is true at OnEnd, the descent is skipped and
    /// OnEnd resets it again.
    /// </summary>
    public static bool isEndFinished;

    private float hUp = 1.5f;//车身上升的距离
    private float hUpCamera = 2.5f;//相机上升的距离
    private float hFront = 4.5f;//相机向前走的距离
    private float scaleUp = 1.5f;//升起时，物体扩大的倍数
    private float timeUp = 1f;//升起，降落的时间
    private float rCollider = 1f;//上升时障碍物碰撞半径
    private float rColliderScale = 1f;//下落时障碍物碰撞半径

    public Fly()
    {
        isEndFinished = false;
        m_WeaponLoader = new LoadWeaponModelInUI();

        // The root object of the car body, which receives the wing.
        m_PlayerCar = PlayerManager.GetPlayer().CarBody.transform.root.gameObject;
        m_PlayerCarBody = PlayerManager.GetPlayer().CarBody;
        m_PlayerMainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        m_PlayerCarBodyMesh = PlayerManager.GetPlayer().MeshModel.transform;

        //Box
        m_Box = m_PlayerCarBodyMesh.FindChild("Box").gameObject;
        if (m_Box == null)
        {
            Debug.LogError("Can not find Box!");
        }
        // This world y is the base height for ChangeHeightByScale and for EndToTop's scaling, and
        // the local position is what ResetPos restores.
        mBoxY = m_Box.transform.position.y;
        vBoxLocalPosition = m_Box.transform.localPosition;
        //BoxHead
        m_BoxHead = m_PlayerCarBodyMesh.FindChild("BoxHead").gameObject;
        if (m_BoxHead == null)
        {
            Debug.LogError("Can not find BoxHead!");
        }
        mBoxHeadY = m_BoxHead.transform.position.y;
        vBoxHeadLocalPosition = m_BoxHead.transform.localPosition;
        //Shadow
        bool isFindShadow = false;
        string strTemp;
        // Takes the first direct child whose upper-cased name contains "SHADOW", so both "Shadow"
        // and "car_shadow" match.
        foreach (Transform tsf in m_PlayerCarBodyMesh)
        {
            strTemp = tsf.name.ToUpper();
            if (strTemp.Contains("SHADOW"))
            {
                m_Shadow = tsf.gameObject;
                isFindShadow = true;
                break;
            }
        }
        if (!isFindShadow)
        {
            Debug.LogError("Can not find SHADOW!");
        }
        mBoxShadowY = m_Shadow.transform.position.y;
        vShadowLocalPosition = m_Shadow.transform.localPosition;

    }

    //开始飞行
    public override void OnStart()
    {
        isInFly = true;

        m_WeaponLoader.JustLoadWing(m_PlayerCar, 400010);

        //延时1秒钟后执行变换操作，等待翅膀打开。
        TimeManager.RemoveTimeBack(BeginFlying);
        // The removal just before keeps a repeated OnStart from leaving two pending BeginFlying
        // calls.
        TimeManager.AddTimeBack(BeginFlying, 0f, 1f, 1);
    }
    private void BeginFlying(params object[] pArgs)
    {

        // Each component is added fresh here and destroyed in ClearSomeScriptComponents. For
        // example, a body scale of (1,1,1) tweens to (1.5,1.5,1.5) over timeUp.
        sacleTween = m_PlayerCarBody.AddComponent<TweenScale>();
        sacleTween.from = m_PlayerCarBody.transform.localScale;
        sacleTween.to = scaleUp * sacleTween.from;
        sacleTween.duration = timeUp;
        sacleTween.style = UITweener.Style.Once;
        sacleTween.method = UITweener.Method.Linear;
        // Marked one-shot and also removed inside EndToTop, so the top is handled once per rise.
        EventDelegate.Add(sacleTween.onFinished, EndToTop, true);
        sacleTween.PlayForward();

        moveUpDownCarbody = m_PlayerCarBody.AddComponent<UpDownMove>();
        moveUpDownCarbody.from = m_PlayerCarBody.transform.localPosition.y;
        // The body rises by hUp from its current local y, e.g. 0.3 to 1.8, and moves in z from 0
        // to hFront.
        moveUpDownCarbody.to = moveUpDownCarbody.from + hUp;
        moveUpDownCarbody.fromZ = 0;
        moveUpDownCarbody.toZ = 0 + hFront;
        moveUpDownCarbody.isChangeCameraDis = true;
        moveUpDownCarbody.duration = timeUp;
        moveUpDownCarbody.isBegin = true;

        moveUpDownMainCamera = m_PlayerMainCamera.AddComponent<UpDownMove>();
        moveUpDownMainCamera.from = m_PlayerMainCamera.transform.localPosition.y;
        moveUpDownMainCamera.to = moveUpDownMainCamera.from + hUpCamera;
        moveUpDownMainCamera.duration = timeUp;
        moveUpDownMainCamera.isBegin = true;


        // Each child uses its cached world y as base and runs only while the scale changes;
        // EndToTop stops them and the descent restarts them.
        csBox = m_Box.AddComponent<ChangeHeightByScale>();
        csBox.baseHeight = mBoxY;
        csBox.isRunning = true;

        csBoxHead = m_BoxHead.AddComponent<ChangeHeightByScale>();
        csBoxHead.baseHeight = mBoxHeadY;
        csBoxHead.isRunning = true;

        csShadow = m_Shadow.AddComponent<ChangeHeightByScale>();
        csShadow.baseHeight = mBoxShadowY;
        csShadow.isRunning = true;
        isInUpOrDown = true;
    }
    private void EndToTop()
    {
        EventDelegate.Remove(sacleTween.onFinished, EndToTop);//注销事件

        // At full scale each child's world y becomes scaleUp times its base, so a Box at y 0.4
        // moves to 0.6.
        float TempY = scaleUp * mBoxY;
        Vector3 vTemp = m_Box.transform.position;
        vTemp = new Vector3(vTemp.x, TempY, vTemp.z);
        m_Box.transform.position = vTemp;

        TempY = scaleUp * mBoxHeadY;
        vTemp = m_BoxHead.transform.position;
        vTemp = new Vector3(vTemp.x, TempY, vTemp.z);
        m_BoxHead.transform.position = vTemp;

        TempY = scaleUp * mBoxShadowY;
        vTemp = m_Shadow.transform.position;
        vTemp = new Vector3(vTemp.x, TempY, vTemp.z);
        m_Shadow.transform.position = vTemp;

        csBox.isRunning = false;
        csBoxHead.isRunning = false;
        csShadow.isRunning = false;

        // Speed 2 for the steady phase; the descent branch of OnEnd sets it back to 1.
        PlayerManager.GetPlayer().SetCarSpeedTemp(2f);

        isInUpOrDown = false;
        isInFlySteady = true;
    }
    private void EndToBottom()
    {

        // The descent starts from the car body's current local y and drops by hUp.
        moveUpDownCarbody.from = m_PlayerCarBody.transform.localPosition.y;
        moveUpDownCarbody.to = moveUpDownCarbody.from - hUp;
        moveUpDownCarbody.duration = timeUp;
        moveUpDownCarbody.isBegin = true;

        // A new camera mover is added here, and the rise one it replaces is destroyed.
        GameObject.Destroy(moveUpDownMainCamera);
        moveUpDownMainCamera = m_PlayerMainCamera.AddComponent<UpDownMove>();
        moveUpDownMainCamera.from = m_PlayerMainCamera.transform.localPosition.y;
        moveUpDownMainCamera.to = moveUpDownMainCamera.from - hUpCamera;
        // The body's z runs from 0 to -hFront, reversing the rise's 0 to hFront.
        moveUpDownCarbody.fromZ = 0;
        moveUpDownCarbody.toZ = 0 - hFront;
        moveUpDownCarbody.isChangeCameraDis = true;
        moveUpDownMainCamera.duration = timeUp;
        moveUpDownMainCamera.isBegin = true;
    }
    private void ResetPos(params object[] pArgs)
    {
        // A destroyed Box means the tracked objects are gone, so nothing is restored or cleared.
        if (m_Box == null)
        {
            return;
        }
        // Restores the local positions cached by the constructor, undoing the heights scaled in
        // EndToTop.
        m_Box.transform.localPosition = vBoxLocalPosition;
        m_BoxHead.transform.localPosition = vBoxHeadLocalPosition;
        m_Shadow.transform.localPosition = vShadowLocalPosition;

        csBox.isRunning = false;
        csBoxHead.isRunning = false;
        csShadow.isRunning = false;

        isInUpOrDown = false;
        isInFly = false;
        // Runs once, timeUp after the descent starts, with components removed before the wing is
        // released.
        ClearSomeScriptComponents();
        ReleaseWing();
    }

    void ReleaseWing()
    {
        // Passes the loader's own ClearWingEnd as the completion callback, not the empty method of
        // this class.
        m_WeaponLoader.ReleaseWeapon(3.0f, 50.0f, 1.5f, 0.5f, m_WeaponLoader.ClearWingEnd);
    }

    public void ClearWingEnd()
    {

    }

    private void ClearAllComponents()
    {
        ClearWing();
        ClearSomeScriptComponents();
    }
    private void ClearWing()
    {
        if (m_WeaponLoader != null)
        {
            m_WeaponLoader.Clear();
        }
    }
    private void ClearSomeScriptComponents()
    {
        GameObject.Destroy(sacleTween);
        GameObject.Destroy(moveUpDownCarbody);
        GameObject.Destroy(moveUpDownMainCamera);
        GameObject.Destroy(csBox);
        GameObject.Destroy(csBoxHead);
        GameObject.Destroy(csShadow);
    }

    public override void OnEnd()
    {
        isInFlySteady = false;

        // A null tween means BeginFlying never ran or cleanup already happened, so there is
        // nothing to reverse: a pending BeginFlying and the loaded wing are dropped.
        if (sacleTween == null)
        {
            Debug.LogError("Have been cleared!");
            TimeManager.RemoveTimeBack(BeginFlying);
            isInFly = false;
            ClearWing();
            return;
        }

        // The finished path skips the descent and tears down at once; clearing the flag makes the
        // next OnEnd use the descent again.
        if (isEndFinished)
        {
            EndOnFinish();
            isEndFinished = false;
        }
        else
        {
            TimeManager.RemoveTimeBack(BeginFlying);
            // Descent: reverse the scale, move the body and camera down, resume height tracking
            // for the children, then reset and clean up after timeUp.
            sacleTween.PlayReverse();
            EndToBottom();

            csBox.isRunning = true;
            csBoxHead.isRunning = true;
            csShadow.isRunning = true;

            TimeManager.AddTimeBack(ResetPos, 0f, timeUp, 1);
            PlayerObject player = PlayerManager.GetPlayer();
            if (player != null)
            {
                // Undoes the speed of 2 set by EndToTop.
                player.SetCarSpeedTemp(1f);

            }
            isInUpOrDown = true;
        }




    }


    /// <summary>
    /// Immediate teardown used when isEndFinished is set: no descent and no ResetPos, and the wing
    /// is cleared through ClearWing instead of released.
    /// </summary>
    public void EndOnFinish()
    {
        TimeManager.RemoveTimeBack(BeginFlying);

        sacleTween.PlayReverse();

        csBox.isRunning = false;
        csBoxHead.isRunning = false;
        csShadow.isRunning = false;

        isInUpOrDown = false;
        isInFly = false;
        ClearAllComponents();

    }

}

/*
 * Per-buff countdown component. StartCount stores the buff and the duration and starts the Timer
 * coroutine. Timer subtracts frame time until the remaining time reaches zero, then calls the
 * buff's OnBuffEnd and destroys this component. PauseCount stops the coroutine and ContinueCount
 * starts it again from the remaining time.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Buff倒计时工具
/// </summary>
public class BuffTimer : MonoBehaviour
{

    BuffBase buffbase;

    /// <summary>
    /// 倒计时时间
    /// </summary>
    public float buffTime;

    /// <summary>
    /// Keeps the starting duration so ContinueCount can tell a countdown already under way from one
    /// at its start.
    /// </summary>
    public float buffTimeOld;


    bool isPauseTimer = false;

    /// <summary>
    /// 开始倒计时
    /// </summary>
    /// <param name="buff"></param>
    /// <param name="mTime"></param>
    public void StartCount(BuffBase buff, float mTime)
    {
        buffbase = buff;
        buffTime = mTime;
        buffTimeOld = mTime;
        StartCoroutine("Timer");
    }

    public void PauseCount()
    {
        StopCoroutine("Timer");
        isPauseTimer = true;
    }

    public void ContinueCount()
    {
        // With no recorded pause and the time strictly between 0 and the start value, nothing is
        // restarted, so a second Timer isn't run alongside the first.
        if (!isPauseTimer && buffTime < buffTimeOld && buffTime > 0)
        {

        }
        else
        {
            StartCoroutine("Timer");
        }
        isPauseTimer = false;
    }

    /// <summary>
    /// 倒记时
    /// </summary>
    /// <returns></returns>
    IEnumerator Timer()
    {
        while (buffTime > 0)
        {
            buffTime -= Time.deltaTime;
            yield return null;
        }
        buffbase.OnBuffEnd();
        // Destroys only this component; the GameObject it sits on stays.
        Destroy(this);
    }
}

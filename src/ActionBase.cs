/// <summary>
/// Base class for one step of a story: Init records which story and step it is, and subclasses
/// override the empty virtual hooks to react to game events. FinishAction and LeaveAction share the
/// hasFinish flag, so whichever runs first ends the action and the other does nothing. AfterTime
/// schedules a delayed call to OnAfterTime, and RemoveAfterTime cancels it.
/// </summary>
public class ActionBase
{
    public int actionIndex;
    public int storyId;
    public ActionType actionType;
    public bool hasFinish;

    public StoryAction m_StoryAction;//当前对应故事表格

    public void Init(int pStoryId, int pActionIndex, StoryAction pStoryAction, ActionType pActionType)
    {
        storyId = pStoryId;
        actionIndex = pActionIndex;
        actionType = pActionType;
        m_StoryAction = pStoryAction;
    }

    /// <summary>
    /// 通知完成
    /// </summary>
    public void FinishAction()
    {
        // hasFinish is shared with LeaveAction, so StoryManager is told of this action at most
        // once, unless the public flag is reset.
        if (hasFinish)
            return;
        hasFinish = true;
        //通知完成
        StoryManager.FinishAction(storyId, actionIndex, 0);
    }

    /// <summary>
    /// 进入时候做事
    /// </summary>
    public virtual void EntryAction()
    {
    }

    /// <summary>
    /// 离开当前Action时候做事
    /// </summary>
    public void LeaveAction()
    {
        // Leaving ends the action without telling StoryManager; only the OnLeaveAction hook runs.
        if (hasFinish)
            return;
        hasFinish = true;
        OnLeaveAction();
    }

    /// <summary>
    /// 离开当前Action时候做事
    /// </summary>
    public virtual void OnLeaveAction()
    {

    }

    /// <summary>
    /// 等待一段时间之后做事
    /// </summary>
    /// <param name="pTime"></param>
    public void AfterTime(float pTime)
    {
        // The callback is registered through a private method, so RemoveAfterTime can cancel it by
        // passing that same method.
        TimeManager.AddTimeBack(AfterTimeCallBack, 0, pTime, 1);
    }
    public void RemoveAfterTime()
    {
        TimeManager.RemoveTimeBack(AfterTimeCallBack);
    }
    private void AfterTimeCallBack(params object[] pArgs)
    {
        OnAfterTime();
    }

    /// <summary>
    /// 等待时间到了之后的回调
    /// </summary>
    public virtual void OnAfterTime()
    {

    }

    /// <summary>
    /// 监听是否应该结束,这个逻辑存在的原因是有时候游戏播放了不是通过StoryManager触发了，但需要关闭story
    /// </summary>
    /// <param name="pValue"></param>
    /// <returns></returns>
    public virtual bool TryFinish(int pValue)
    {
        // By default any value lets the action end; subclasses return false to refuse.
        return true;
    }

    //靠近npc对话框就做一些事情
    public virtual void NearNpc(int pNpcId)
    {

    }

    //终点倒计时开始时做一些事情
    public virtual void EndCountDown()
    {

    }
    /// <summary>
    /// 挑战失败做事情
    /// </summary>
    public virtual void FailGK()
    {
    }

    /// <summary>
    /// 超越记录做事情
    /// </summary>
    public virtual void OverGK()
    {

    }

    /// <summary>
    /// 直接完成故事
    /// </summary>
    public virtual void DoFinish()
    {

    }
    /// <summary>
    /// 监听游戏剩余时间
    /// </summary>
    /// <param name="pTime"></param>
    public virtual void RemainTime(float pTime)
    {

    }
}

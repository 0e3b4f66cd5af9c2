/*
 * Plays a tutorial UI animation, read from the step's UIAni array, through TeachUIAnimMgr when the
 * action is entered. Leaving the action stops it.
 */
using UnityEngine;

public class ActUIAni : ActionBase
{
    public int aniId;
    public int playCount;
    public float sleepTime { get; private set; }

    public ActUIAni(int pStoryId, int pIndex, StoryAction pStoryAction, ActionType pActionType)
    {
        Init(pStoryId, pIndex, pStoryAction, pActionType);

        // UIAni layout: 0 animation id, 1 play count.
        aniId = pStoryAction.UIAni[0];
        playCount = pStoryAction.UIAni[1];
        sleepTime = pStoryAction.SleepTime;
    }

    public override void EntryAction()
    {
        base.EntryAction();

        TeachUIAnimMgr.Instance.Play(aniId, storyId, playCount, sleepTime);
    }

    public override void OnLeaveAction()
    {
        TeachUIAnimMgr.Instance.Stop(false);
    }
}

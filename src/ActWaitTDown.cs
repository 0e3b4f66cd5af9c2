/*
 * Does nothing on entry and finishes only when EndCountDown is called on it.
 */
using UnityEngine;
using System.Xml;

public class ActWaitTDown : ActionBase
{
    public ActWaitTDown(int pStoryId, int pIndex, XmlNode pNode)
    {

    }

    public override void EndCountDown()
    {
        StoryManager.FinishAction(storyId, actionIndex);
    }
}

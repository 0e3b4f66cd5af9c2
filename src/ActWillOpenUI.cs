/*
 * Reads a uiName attribute and, on entry, jumps to that UI through ResultControl, then finishes
 * the action immediately.
 */
using UnityEngine;
using System.Xml;

public class ActWillOpenUI : ActionBase
{
    public string uiName;
    public ActWillOpenUI(int pStoryId, int pIndex, XmlNode pNode)
    {
        uiName = XMLManager.GetStr(pNode, "uiName");
    }

    public override void EntryAction()
    {
        base.EntryAction();

        ResultControl.instance.JumpToUIInTutorial(uiName);

        StoryManager.FinishAction(storyId, actionIndex);
    }

}

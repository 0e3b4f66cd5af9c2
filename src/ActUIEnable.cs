/*
 * Read from the XML node's uiEnable attribute, so a missing attribute means false. On entry it
 * either begins a tutorial session or re-enables the tutorial UI, then finishes the action at
 * once.
 */
using UnityEngine;
using System.Xml;

public class ActUIEnable : ActionBase
{
    public bool uiEnable { get; private set; }

    public ActUIEnable(int pStoryId, int pIndex, XmlNode pNode)
    {
        // Only the value 1 enables; any other value, or a missing attribute (default 0), gives
        // false.
        uiEnable = XMLManager.GetInt(pNode, "uiEnable", 0) == 1;
    }

    public override void EntryAction()
    {
        base.EntryAction();
        if (!uiEnable)
        {
            Tutorial.instance.OnBegin(storyId, m_StoryAction.UITip[0], string.Empty);
        }
        else
        {
            Tutorial.instance.EnableUI(true);
        }
        StoryManager.FinishAction(storyId, actionIndex);
    }
}

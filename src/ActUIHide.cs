/*
 * Collects the text of every hideUI child of the XML node and, on entry, asks Tutorial to hide
 * those widgets. It then finishes the action immediately.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class ActUIHide : ActionBase
{
    public List<string> hideUIList { get; private set; }

    public ActUIHide(int pStoryId, int pIndex, XmlNode pNode)
    {
        hideUIList = new List<string>();
        // A null node leaves an empty list rather than failing.
        if (pNode == null)
            return;
        XmlNodeList nodes = pNode.SelectNodes("hideUI");
        foreach (XmlNode node in nodes)
        {
            hideUIList.Add(node.InnerText);
        }
    }

    public override void EntryAction()
    {
        base.EntryAction();

        Tutorial.instance.HideWidgets(hideUIList);

        StoryManager.FinishAction(storyId, actionIndex);
    }
}

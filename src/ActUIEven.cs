/*
 * Collects the text of every eventUI child of the XML node and, on entry, hands that list to
 * Tutorial.SetEnableBtns before finishing the action immediately.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class ActUIEven : ActionBase
{
    public List<string> uiEventList;

    public ActUIEven(int pStoryId, int pIndex, XmlNode pNode)
    {
        uiEventList = new List<string>();
        // A null node leaves an empty list rather than failing.
        if (pNode == null)
            return;
        XmlNodeList nodes = pNode.SelectNodes("eventUI");
        foreach (XmlNode node in nodes)
        {
            uiEventList.Add(node.InnerText);
        }
    }

    public override void EntryAction()
    {
        base.EntryAction();

        Tutorial.instance.SetEnableBtns(uiEventList);

        StoryManager.FinishAction(storyId, actionIndex);
    }
}

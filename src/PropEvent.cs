using System.Collections.Generic;
using UnityEngine;

public class PropEvent
{
    //本局拾取的道具ID
    public static List<int> PropGatList = new List<int>();

    /// <summary>
    /// The prop's id is the objectId of its ObjectData; it is recorded for the settlement and the
    /// prop disappears.
    /// </summary>
    public static void DoPropEvent(GameObject pProp)
    {
        ObjectData data = pProp.GetComponentInParent<ObjectData>();
        if (data == null)
        {
            return;
        }
        PropGatList.Add(data.objectId);
        data.gameObject.SetActive(false);
    }
}

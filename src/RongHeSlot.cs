/*
 * Holds one fusion slot: a bag stack plus the icon that shows it. The slot counts as empty while
 * the icon's GameObject is inactive, and clicking the icon passes the slot to the cancel callback
 * given to Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RongHeSlot
{
    public BagPJ data;
    public PJIcon icon;

    GameObject iconObj;
    public bool isEmpty { get { return !iconObj.activeSelf; } }

    /// <summary>
    /// Must run before isEmpty, Show or Clear, because it caches the icon object they use.
    /// </summary>
    public void Init(Action<RongHeSlot> cancel)
    {
        iconObj = icon.gameObject;

        UIEventListener.Get(iconObj).onClick += (go) => { cancel(this); };
        Clear();
    }

    public void Show(BagPJ data)
    {
        this.data = data;
        icon.SetIcon(data.id);
        SetVisible(true);
    }

    /// <summary>
    /// Only hides the icon; data keeps the last stack.
    /// </summary>
    public void Clear()
    {
        SetVisible(false);
    }

    void SetVisible(bool value)
    {
        iconObj.SetActive(value);
    }
}

public class RongHeCache
{
    public Dictionary<int, int> onTheWay;

    public void Record(int id, int count)
    {

    }
}

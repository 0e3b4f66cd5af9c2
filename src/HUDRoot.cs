/*
 * Keeps a list of tips, both waiting and shown. Add queues an item, and Begin creates a labelled
 * GameObject under this root once the item's delay is used up. Update counts delays and lifetimes
 * down each frame, moves shown tips onto their targets and destroys expired ones. Clear destroys
 * every shown tip and drops the waiting ones.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Root of the head-up tips (missile hit, block, speed up...) that follow a target for a while.
/// </summary>
public class HUDRoot : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it is null until a root exists and points at the root that woke last.
    /// </summary>
    public static HUDRoot Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Seconds a tip stays.
    /// </summary>
    public float showTime = 1.5f;

    private class HUDItem
    {
        public RaceMissileType type;
        public GameObject go;
        public Transform target;
        public float delay;
        /// <summary>
        /// delay counts down while go is null, and time counts down once the tip is shown.
        /// </summary>
        public float time;
    }

    private List<HUDItem> m_Items = new List<HUDItem>();

    public void Init()
    {
        Clear();
    }

    public void Play(RaceMissileType pType, Transform pTarget)
    {
        Add(pType, pTarget, 0);
    }

    /// <summary>
    /// Plays the tips one after another, pInterval seconds apart.
    /// </summary>
    public void PlayList(List<RaceMissileType> pTypes, float pInterval, Transform pTarget)
    {
        for (int i = 0; i < pTypes.Count; i++)
        {
            // With three types and pInterval 0.5, the delays are 0, 0.5 and 1.0, so the first tip
            // starts at once.
            Add(pTypes[i], pTarget, i * pInterval);
        }
    }

    public void Clear()
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            if (m_Items[i].go)
                Destroy(m_Items[i].go);
        }
        m_Items.Clear();
    }

    private void Add(RaceMissileType pType, Transform pTarget, float pDelay)
    {
        HUDItem item = new HUDItem();
        item.type = pType;
        item.target = pTarget;
        item.delay = pDelay;
        // showTime is read when the tip is added, so changing it later affects only new tips.
        item.time = showTime;
        m_Items.Add(item);
        if (pDelay <= 0)
            Begin(item);
    }

    private void Begin(HUDItem pItem)
    {
        pItem.go = new GameObject("HUD_" + pItem.type);
        pItem.go.transform.parent = transform;
        UILabel lb = pItem.go.AddComponent<UILabel>();
        // The label shows the enum name of the tip type.
        lb.text = pItem.type.ToString();
        Follow(pItem);
    }

    private void Follow(HUDItem pItem)
    {
        // If the target is destroyed, the tip stays where it was last placed until it expires.
        if (pItem.target)
            pItem.go.transform.position = pItem.target.position;
    }

    void Update()
    {
        // The loop runs backwards so RemoveAt does not skip the next item.
        for (int i = m_Items.Count - 1; i >= 0; i--)
        {
            HUDItem item = m_Items[i];
            // If a shown tip's object is destroyed elsewhere, this check sees null. Its delay is
            // already at or below zero, so Begin recreates it with its remaining time.
            if (item.go == null)
            {
                item.delay -= Time.deltaTime;
                // The overshoot of the delay is not carried over, and the tip's lifetime starts
                // counting on the next frame.
                if (item.delay <= 0)
                    Begin(item);
                continue;
            }
            item.time -= Time.deltaTime;
            if (item.time <= 0)
            {
                Destroy(item.go);
                m_Items.RemoveAt(i);
            }
            else
            {
                Follow(item);
            }
        }
    }
}

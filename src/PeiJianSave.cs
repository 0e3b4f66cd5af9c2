/*
 * Keeps the saved bag as a list of stacks capped at 99 per stack and sorted by color. Every change
 * goes through ReloadBag: if Sort ran and set the reload flag, listeners get a full reloadBag,
 * otherwise updateCell for the one stack touched. Cell ids come from a static counter shared by
 * all instances, which Load assigns to loaded stacks and Generate to new ones.
 */
using System;    
using System.Collections.Generic;
using UnityEngine;

public class BagPJ
{
    public int cellID;
    public int id;
    public int count;
    public int color;

    /// <summary>
    /// Compares cell and table ids only, ignoring count and color.
    /// </summary>
    public bool Equal(BagPJ other)
    {
        return cellID == other.cellID && id == other.id;
    }
}

public class PeiJianSave : SaveBase
{
    public List<BagPJ> pjs;

    /// <summary>
    /// Load post-increments it, so loaded stacks get 0, 1, 2 and so on. Generate pre-increments it,
    /// so the next new stack gets the following number.
    /// </summary>
    static int cellID = 0;
    /// <summary>
    /// Set by Sort and consumed by the next ReloadBag.
    /// </summary>
    bool reload = false;

    public event Action reloadBag;
    public event Action<BagPJ> updateCell;

    public override void Init()
    {
        base.Init();
        pjs = new List<BagPJ>();
    }

    public void Load()
    {
        for (int i =0;i< pjs.Count;i++)
        {
            pjs[i].cellID = cellID++;
        }
    }

    public void InBag(int id, int count = 1)
    {
        if (CsvTable<PeiJian>.GetRow(id) == null)
        {
            return;
        }
        //寻找相同种类的配置，总数小于99，继续添加
        //如果大于等于一段，另起一行
        BagPJ exist = pjs.Find(one => (one.id == id && one.count < 99));
        if (exist == null)
        {
            // A fresh stack takes the whole count; the 99 cap is applied only when topping up an
            // existing stack.
            exist = Generate(id,count);
            Sort();
        }
        else
        {
            // Overflow example: 95 held plus 10 added gives 6 extra, so this stack becomes 99 and
            // a new stack of 6 is created.
            int extraCount = exist.count + count - 99;
            if (extraCount > 0)
            {
                exist.count = 99;
                Generate(id, extraCount);
                Sort();
            }
            else
            {
                exist.count += count;
            }
        }

        // When a split created a second stack, exist still points at the full one; the Sort before
        // this call makes listeners reload everything anyway.
        ReloadBag(exist);
    }

    void ReloadBag(BagPJ cur)
    {
        if (reload)
        {
            reload = false;
            if (reloadBag != null)
            {
                reloadBag();
            }
        }
        else if (updateCell != null)
        {
            updateCell(cur);
        }
    }

    /// <summary>
    /// Takes from the first stack with that piece id, found in list order.
    /// </summary>
    public void OutBag(int pjID, int count = 1)
    {
        BagPJ cur = Find(pjID);
        cur.count -= count;
        if (cur.count <= 0)
        {
            // An emptied stack is removed and re-sorted, which forces a full reload instead of a
            // single cell update.
            pjs.Remove(cur);
            Sort();
        }
        ReloadBag(cur);
    }

    public void OutCell(int cellID, int count = 1)
    {
        BagPJ cur = GetCell(cellID);
        if (cur != null)
        {
            cur.count -= count;
            if (cur.count <= 0)
            {
                pjs.Remove(cur);
                Sort();
            }
            ReloadBag(cur);
        }
    }

    void Sort()
    {
        // Sorts by color id only; the reload flag is set even if the order did not change.
        pjs.Sort((one, other) => one.color.CompareTo(other.color));
        reload = true;
    }

    BagPJ Find(int peiJianID)
    {
        return pjs.Find(one => one.id == peiJianID);
    }

    public bool IsOwn(int peiJianID)
    {
        return Find(peiJianID) != null;
    }

    BagPJ Generate(int id, int count = 1)
    {
        BagPJ pj = new BagPJ();
        cellID++;
        pj.cellID = cellID;
        pj.id = id;
        pj.count = count;
        pj.color = CsvTable<PeiJian>.GetRow(id).Color;
        pjs.Add(pj);
        return pj;
    }

    BagPJ GetCell(int cellID)
    {
        BagPJ result = null;
        for (int i =0;i< pjs.Count;i++)
        {
            if (pjs[i].cellID == cellID)
            {
                result = pjs[i];
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// 把从背包中选取的材料放到融合格子中
    /// </summary>
    /// <param name="cellID"></param>
    /// <param name="count"></param>
    public void Choose(int cellID,int count = 1)
    {
        OutCell(cellID, count);
    }
}

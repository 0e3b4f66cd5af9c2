/*
 * Lays out a fixed grid of bag cells and fills it with pooled CellPJ icons taken from the saved
 * bag list. PJBag.Init must run first: it builds the grid, prepares the fusion panel and the pool,
 * and then subscribes to the save's reloadBag and updateCell events. A full reload happens when
 * the list order changes, and a single cell refresh when only a count changes. Clicking a cell
 * passes its stack to the fusion panel.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

[System.Serializable]
public class PJBagLayout
{
    public GameObject cellPrefab;

    public UIGrid cellLayout;

    public int Row = 4;
    public int Column = 4;

    public Transform[,] cells { get; private set; }

    /// <summary>
    /// Must run before PJBag.Add, which parents icons under these cells. Cells are indexed [x, y],
    /// with x as the column.
    /// </summary>
    public void Preload()
    {
        // maxPerLine set to Column makes the grid wrap into rows of Column cells.
        cellLayout.maxPerLine = Column;

        GameObject gridRoot = cellLayout.gameObject;

        cells = new Transform[Column, Row];
        for (int y = 0; y< Row;y++)
        {
            for (int x = 0;x <Column;x++)
            {
                var childGo = NGUITools.AddChild(gridRoot, cellPrefab);
                cells[x, y] = childGo.transform;
            }
        }
        cellLayout.Reposition();
    }
}

public class PJBag : MonoBehaviour
{
    public const int size = 100;
    public PJBagLayout layout;
    public Transform pjPrefab;
    public UIPJRongHe rongHe;
    /// <summary>
    /// Resolved from the pool registry named "Pool" on the first Init.
    /// </summary>
    SpawnPool pool;
    /// <summary>
    /// Lists the cells currently spawned, so they can be despawned and found again for count
    /// updates.
    /// </summary>
    List<CellPJ> pjCaches;
    public void Init()
    {
        layout.Preload();

        pjCaches = new List<CellPJ>();

        rongHe.Init();

        if (pool == null)
        {
            pool = PoolManager.Pools["Pool"];
        }

        PeiJianSave save = Save.GetPeiJianData();
        save.reloadBag += Reload;
        save.updateCell += UpdateCell;
        Reload();
    }

    void Reload()
    {
        Clear();
        var pjs = Save.GetPeiJianData().pjs;
        // Entries beyond Column*Row are not shown. With Column 4, entry 6 goes to x = 2, y = 1.
        for (int i = 0; i < pjs.Count && i < layout.Column * layout.Row; i++)
        {
            Add(i % layout.Column, i / layout.Column, pjs[i]);
        }
    }

    public void Add(int x, int y, BagPJ pj)
    {
        Transform trans = pool.Spawn(pjPrefab);
        UIGlobal.AddChild(trans, layout.cells[x, y]);
        trans.localPosition = Vector3.zero;

        CellPJ cell = trans.GetComponent<CellPJ>();
        // Pooled cells keep their handler after despawning, so subscribing only when none is
        // attached stops a reused cell from firing SendPJToRongHe twice.
        if (cell.clicked == null)
        {
            cell.clicked += SendPJToRongHe;
        }
        cell.Load(pj);

        pjCaches.Add(cell);
    }

    public void UpdateCell(BagPJ data)
    {
        // Matches by reference, so it only finds the same BagPJ object that was loaded into the
        // cell.
        CellPJ cell = pjCaches.Find(one => one.data == data);
        if (cell != null)
        {
            cell.SetCount(data);
        }
    }

    public void Clear()
    {
        for (int i = 0; i < pjCaches.Count; i++)
        {
            pool.Despawn(pjCaches[i].transform);
        }
        pjCaches.Clear();
    }

    void SendPJToRongHe(CellPJ pj)
    {
        rongHe.OnChoose(pj.data);
    }
}

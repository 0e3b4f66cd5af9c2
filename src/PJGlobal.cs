/*
 * Holds the five piece colors (id, Unity color, display name, border sprite name and NGUI hex
 * code) in a process-wide singleton. It also picks a random piece of a given color from the piece
 * table. The per-color buckets for picking are built lazily on the first GetRandPjBy call and
 * reused afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorData
{
    public int id;

    public Color value;
    public string name;
    public string hexColor;

    /// <summary>
    /// PJIcon assigns this value directly as the border sprite name.
    /// </summary>
    public string borderName = string.Empty;
}

public class PJGlobal
{
    public static readonly PJGlobal instance = new PJGlobal();

    public Dictionary<int, ColorData> colorSearch;
    Dictionary<int, List<PeiJian>> colorKinds;

    /// <summary>
    /// Ordered color ids; RongHeControl clamps fused colors to the first and last entries.
    /// </summary>
    public int[] colors = new[] { 1, 2, 3, 4, 5 };

    public PJGlobal()
    {
        colorSearch = new Dictionary<int, ColorData>(5);
        Add(1, Color.white, "Bai", "白色");
        Add(2, Color.green, "Lv", "绿色");
        Add(3, Color.blue, "Lan", "蓝色");
        Add(4, Color.magenta, "Zi", "紫色");
        Add(5, Color.yellow, "Cheng", "橙色");
    }

    public PeiJian GetRandPjBy(int color)
    {
        // Every table row is sorted into the bucket for its Color, so each row's Color must be one
        // of the ids in colors or the dictionary lookup throws.
        if (colorKinds == null)
        {
            var table = CsvTable<PeiJian>.GetTable();

            //初始化配件分类
            colorKinds = new Dictionary<int, List<PeiJian>>();
            for (int i =0;i< colors.Length;i++)
            {
                colorKinds.Add(colors[i], new List<PeiJian>(5));
            }

            foreach (var one in table)
            {
                int kind = one.Value.Color;
                colorKinds[kind].Add(one.Value);
            }
        }


        var kinds = colorKinds[color];

        // Unity's integer Random.Range excludes the upper bound, so the index stays within 0 to
        // Count-1.
        int index = Random.Range(0, kinds.Count);
        return kinds[index];
    }

    void Add(int id, Color value, string borderName, string name)
    {
        ColorData data = new ColorData();
        data.id = id;
        data.value = value;
        data.borderName = borderName;
        data.name = name;
        // Stores the hex form used inside NGUI "[rrggbb]" text markup.
        data.hexColor = NGUIText.EncodeColor24(value);

        colorSearch.Add(id, data);
    }

    public ColorData this[int colorID]
    {
        get { return colorSearch[colorID];}
    }
}

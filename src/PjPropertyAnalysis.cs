using System.Collections.Generic;
using UnityEngine;

public class PJChildProperty
{
    public int pID;
    public float[] values;

    /// <summary>
    /// Adds p's values element by element into this property, only when both share the same pID;
    /// p.values must be at least as long as values.
    /// </summary>
    public void DieJia(PJChildProperty p, params int[] rule)
    {
        if (pID != p.pID)
        {
            return;
        }
        for (int i=0;i< values.Length;i++)
        {
            values[i] += p.values[i];
        }
    }
}

public class PjPropertyAnalysis
{
    Dictionary<int, PJChildProperty[]> propertySearch;

    public static readonly PjPropertyAnalysis instance = new PjPropertyAnalysis();

    /// <summary>
    /// The private constructor leaves instance as the only object, and the static Get goes through
    /// it.
    /// </summary>
    PjPropertyAnalysis()
    {
        propertySearch = new Dictionary<int, PJChildProperty[]>(10);    
    }

    /// <summary>
    /// Parses Promote entries "pid&lt;Seq&gt;v1Xv2…" into properties and caches them. Malformed
    /// entries are logged and left out. Unparsable numbers become 0.
    /// </summary>
    public void Analysis(int id)
    {
        // Analysis has no guard against repeats; Get checks the cache first, which matters because
        // Dictionary.Add throws on a duplicate id.
        var p = CsvTable<PeiJian>.GetRow(id);
        string[] ps = p.Promote;

        PJChildProperty[] properties = new PJChildProperty[ps.Length];

        for (int i =0;i< ps.Length;i++)
        {
            string[] oneProperty = ps[i].Split(UpgradeFieldBase.Seq);
            if (oneProperty.Length != 2)
            {
                Debug.LogError("加载配件（属性）提升有错误: " + ps[i]);
            }
            else
            {
                properties[i] = new PJChildProperty();
                // The property id uses int.Parse, so a non-numeric id throws instead of defaulting
                // to 0.
                properties[i].pID = int.Parse(oneProperty[0]);
                // For an entry whose second part is "10X20", values becomes [10, 20].
                string[] texts = oneProperty[1].Split('X');
                float[] values = new float[texts.Length];

                for (int j = 0; j < values.Length; j++)
                {
                    float.TryParse(texts[j], out values[j]);
                }
                properties[i].values = values;
            }
        }
        // Slots left null by malformed entries are dropped, so the cached array can be shorter
        // than Promote.
        propertySearch.Add(id, System.Array.FindAll(properties, a => a != null));
    }

    public static PJChildProperty[] Get(int PJID)
    {
        if (!instance.propertySearch.ContainsKey(PJID))
        {
            instance.Analysis(PJID);
        }
        return instance.propertySearch[PJID];
    }
}

using UnityEngine;
using System.Collections.Generic;

public class ToolMath
{
    /// <summary>
    /// True with a chance of pProb out of pMax: InProb(30, 100) is true 30 times in 100.
    /// </summary>
    public static bool InProb(int pProb, int pMax)
    {
        return Random.Range(0, pMax) < pProb;
    }

    /// <summary>
    /// Picks one entry at random, weighted by its value at pWeightIndex: of {0,30} and {1,70} with
    /// index 1, the second comes 70 times in 100. Null for an empty list.
    /// </summary>
    public static int[] RandomItem(List<int[]> pList, int pWeightIndex)
    {
        List<float> weights = new List<float>();
        foreach (int[] item in pList)
        {
            weights.Add(pWeightIndex < item.Length ? item[pWeightIndex] : 0);
        }
        int index = RandomIndex(weights);
        return index < 0 ? null : pList[index];
    }

    public static float[] RandomItem(List<float[]> pList, int pWeightIndex)
    {
        List<float> weights = new List<float>();
        foreach (float[] item in pList)
        {
            weights.Add(pWeightIndex < item.Length ? item[pWeightIndex] : 0);
        }
        int index = RandomIndex(weights);
        return index < 0 ? null : pList[index];
    }

    private static int RandomIndex(List<float> pWeights)
    {
        float total = 0;
        foreach (float w in pWeights)
        {
            total += Mathf.Max(0, w);
        }
        if (pWeights.Count == 0)
        {
            return -1;
        }
        // With no weight at all every entry is as likely.
        if (total <= 0)
        {
            return Random.Range(0, pWeights.Count);
        }
        float value = Random.value * total;
        for (int i = 0; i < pWeights.Count; i++)
        {
            float w = Mathf.Max(0, pWeights[i]);
            if (value < w)
            {
                return i;
            }
            value -= w;
        }
        // Random.value may be 1, which lands past the last weight.
        for (int i = pWeights.Count - 1; i >= 0; i--)
        {
            if (pWeights[i] > 0)
            {
                return i;
            }
        }
        return pWeights.Count - 1;
    }
}

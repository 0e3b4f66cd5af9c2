/*
 * Lists the path of every CSV table for CsvManager, and parses one cell that holds several numbers
 * into an int or float array. Each path is built from a name in CSV_TABLES, and that name is also
 * the row class CsvManager looks up.
 */
using System.Collections.Generic;
using System.Globalization;

public class CsvDispose
{
    /// <summary>
    /// Each table is Csv/<row class name>.csv under StreamingAssets.
    /// </summary>
    private static readonly string[] CSV_TABLES = new string[]
    {
        "Audio",
        "Buff",
        "Effect",
        "Model",
        "Monster",
        "Prop",
        "RaceAi",
        "Level",
        "StoryAction",
        "StoryUI",
        "PeiJian",
        "PeiJianProperty",
        "Img",
        "BillingCode",
        "StoreItem",
        "TechGirl",
        "MulLan",
        "WeaponSpec",
    };

    public static List<string> GetCsvFilePaths()
    {
        List<string> list = new List<string>();
        foreach (string table in CSV_TABLES)
        {
            // CsvManager uses this exact string to look up the cached text, so the folder and
            // extension must match how MainAsset cached the file.
            list.Add("Csv/" + table + ".csv");
        }
        return list;
    }

    /// <summary>
    /// "1:20" with ':' gives {1, 20}; an empty or bad part gives 0.
    /// </summary>
    public static int[] StringToInts(string pStr, char pSeparator)
    {
        // A null or empty string gives an empty array, not {0}.
        if (string.IsNullOrEmpty(pStr))
        {
            return new int[0];
        }
        string[] strArr = pStr.Split(pSeparator);
        int[] ret = new int[strArr.Length];
        for (int i = 0; i < strArr.Length; i++)
        {
            // TryParse writes 0 when a part fails, and a trailing separator adds one more 0, so
            // "1:" with ':' gives {1, 0}.
            int.TryParse(strArr[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out ret[i]);
        }
        return ret;
    }

    public static float[] StringToFloats(string pStr, char pSeparator)
    {
        if (string.IsNullOrEmpty(pStr))
        {
            return new float[0];
        }
        string[] strArr = pStr.Split(pSeparator);
        float[] ret = new float[strArr.Length];
        for (int i = 0; i < strArr.Length; i++)
        {
            // Parsing uses the invariant culture, so "0.5" reads the same on every device locale;
            // "0.5;x" with ';' gives {0.5, 0}.
            float.TryParse(strArr[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out ret[i]);
        }
        return ret;
    }
}

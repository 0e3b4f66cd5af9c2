using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Fills every CsvTable from the CSV texts that MainAsset loaded into the AssetCache; the row class
/// of a table is the class named like its file.
/// </summary>
public class CsvManager
{
    public static readonly CsvManager Instance = new CsvManager();

    private bool m_HasLoad;

    public void Init()
    {
        // Tables load once the CSV batch is done; a direct start (tests) loads what is cached.
        if (!m_HasLoad)
        {
            LoadAllCsvFile();
        }
    }

    public void LoadAllCsvFile()
    {
        foreach (string path in CsvDispose.GetCsvFilePaths())
        {
            string text = AssetCache.GetInstance().GetText(path);
            if (text == null)
            {
                Debug.LogWarning("csv not loaded: " + path);
                continue;
            }
            string tableName = AssetDispose.GetAssetName(path);
            Type rowType = typeof(CsvManager).Assembly.GetType(tableName);
            if (rowType == null)
            {
                Debug.LogError("no row class for csv: " + path);
                continue;
            }
            MethodInfo load = typeof(CsvTable<>).MakeGenericType(rowType).GetMethod("Load", BindingFlags.Public | BindingFlags.Static);
            try
            {
                load.Invoke(null, new object[] { text });
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogError("bad csv " + path + ": " + ex.InnerException.Message);
            }
        }
        m_HasLoad = true;
    }
}

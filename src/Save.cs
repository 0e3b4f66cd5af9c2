using UnityEngine;
using System;
using System.IO;

/// <summary>
/// Every save block of the player, kept as one JSON file under persistentDataPath: loaded by Init
/// (or on first use), written by SaveData, removed by ClearData.
/// </summary>
public class Save
{
    public static readonly Save Instance = new Save();

    private const string SAVE_FILE = "Save.json";

    public NetDataSave netData;
    public PeiJianSave peiJianData;
    public PackData packData;
    public CarSave carData;
    public GirlSave girlData;
    public WeaponSave weaponData;
    public MapSave mapData;

    private bool m_HasLoad;

    public void Init()
    {
        Load();
    }

    /// <summary>
    /// The notices are checked before the managers start, so the saves are read here already.
    /// </summary>
    public static void InitNetDataBeforeStartGame()
    {
        Instance.Load();
    }

    public static NetDataSave GetNetData()
    {
        return GetLoaded().netData;
    }

    public static PeiJianSave GetPeiJianData()
    {
        return GetLoaded().peiJianData;
    }

    public static PackData GetPackData()
    {
        return GetLoaded().packData;
    }

    public static CarSave GetCarData()
    {
        return GetLoaded().carData;
    }

    public static GirlSave GetGirlData()
    {
        return GetLoaded().girlData;
    }

    public static WeaponSave GetWeaponSaveData()
    {
        return GetLoaded().weaponData;
    }

    public static MapSave GetMapData()
    {
        return GetLoaded().mapData;
    }

    public static void SaveData()
    {
        string path = GetSavePath();
        try
        {
            string json = JsonManager.ObjectToString(GetLoaded());
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, json);
        }
        catch (Exception ex)
        {
            Debug.LogError("save failed: " + path + " " + ex.Message);
        }
    }

    /// <summary>
    /// Deletes the file and starts every block anew.
    /// </summary>
    public static void ClearData()
    {
        string path = GetSavePath();
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        Instance.Reset();
        Instance.m_HasLoad = true;
    }

    private static Save GetLoaded()
    {
        if (!Instance.m_HasLoad)
        {
            Instance.Load();
        }
        return Instance;
    }

    private static string GetSavePath()
    {
        return Application.persistentDataPath + "/" + SAVE_FILE;
    }

    private void Load()
    {
        Reset();
        string path = GetSavePath();
        if (File.Exists(path))
        {
            try
            {
                // Fills the fresh blocks, so a value missing from the file keeps its default.
                JsonManager.PopulateObject(File.ReadAllText(path), this);
            }
            catch (Exception ex)
            {
                Debug.LogError("bad save file: " + path + " " + ex.Message);
                Reset();
            }
        }
        peiJianData.Load();
        m_HasLoad = true;
    }

    private void Reset()
    {
        netData = new NetDataSave();
        netData.Init();
        peiJianData = new PeiJianSave();
        peiJianData.Init();
        packData = new PackData();
        packData.Init();
        carData = new CarSave();
        carData.Init();
        girlData = new GirlSave();
        girlData.Init();
        weaponData = new WeaponSave();
        weaponData.Init();
        mapData = new MapSave();
        mapData.Init();
    }
}

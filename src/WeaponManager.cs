using System.Collections.Generic;

public class WeaponManager : ManagerBase
{
    public static readonly WeaponManager Instance = new WeaponManager();

    //武器ID -> 等级 -> 规格
    private Dictionary<int, Dictionary<int, WeaponSpec>> m_WeaponSpecDict = new Dictionary<int, Dictionary<int, WeaponSpec>>();

    public override void Init()
    {
        base.Init();
        // The dictionary is cleared so that calling Init again rebuilds it instead of merging.
        m_WeaponSpecDict.Clear();
        foreach (WeaponSpec spec in CsvTable<WeaponSpec>.GetTable().Values)
        {
            if (!m_WeaponSpecDict.ContainsKey(spec.WeaponId))
            {
                m_WeaponSpecDict.Add(spec.WeaponId, new Dictionary<int, WeaponSpec>());
            }
            // When two rows share a WeaponId and Level, the later row wins.
            m_WeaponSpecDict[spec.WeaponId][spec.Level] = spec;
        }
    }

    public Dictionary<int, Dictionary<int, WeaponSpec>> GetWeaponSpecDict()
    {
        // This returns the live dictionary, so changes made by callers change the manager's data.
        return m_WeaponSpecDict;
    }
}

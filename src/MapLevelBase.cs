using UnityEngine;

/// <summary>
/// One level node on the world map: its name, lock and selection highlight.
/// </summary>
public class MapLevelBase : MonoBehaviour
{
    public int id;
    public UILabel lbName;
    public GameObject locks;
    public GameObject select;
    public GameObject unlockFx;

    public void Load(Level pLevel)
    {
        id = pLevel.ID;
        lbName.text = pLevel.Name;
        if (unlockFx != null)
            unlockFx.SetActive(false);
        Reflesh();
    }

    public void Reflesh()
    {
        locks.SetActive(!GKManager.GetGKObject(id).active);
    }

    public void Selected(bool pSelected)
    {
        select.SetActive(pSelected);
    }

    public void PlayUnlock()
    {
        Reflesh();
        if (unlockFx != null)
            unlockFx.SetActive(true);
    }
}

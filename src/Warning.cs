/*
 * Shows the item warning by instantiating the Warning/UIWarning prefab under the UI camera with
 * its local position, rotation and scale reset; each call adds a new instance.
 */
using UnityEngine;

/// <summary>
/// 体路 道具预警
/// </summary>
public class Warning
{
    public Warning()
    {

    }

    public void PlayWarning()
    {
        GameObject warning = Object.Instantiate(Resources.Load("Warning/UIWarning")) as GameObject;
        warning.transform.parent = UICamera.mainCamera.transform;
        warning.transform.localPosition = Vector3.zero;
        warning.transform.localRotation = Quaternion.Euler(Vector3.zero);
        warning.transform.localScale = Vector3.one;
    }
}

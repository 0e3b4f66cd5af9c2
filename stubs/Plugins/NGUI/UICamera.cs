// Stand-in for NGUI (third-party Unity UI kit): UICamera, the camera that sends taps to the UI; taps come from the host's part here.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>
    /// The hit of the last tap; the host's part sets it before sending the tap's messages.
    /// </summary>
    public static RaycastHit lastHit;

    static readonly List<UICamera> s_List = new List<UICamera>();

    /// <summary>
    /// The Camera of the first enabled UICamera, or null.
    /// </summary>
    public static Camera mainCamera
    {
        get
        {
            for (int i = 0; i < s_List.Count; i++)
            {
                if (s_List[i] != null)
                {
                    return s_List[i].GetComponent<Camera>();
                }
            }
            return null;
        }
    }

    void OnEnable()
    {
        s_List.Add(this);
    }

    void OnDisable()
    {
        s_List.Remove(this);
    }
}

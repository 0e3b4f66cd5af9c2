/*
 * On click, opens the url tag of this UILabel found under the last UICamera hit point; clicks off
 * a link do nothing.
 */
using UnityEngine;

public class OpenNoticeUrl : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    void OnClick()
    {
        UILabel label = GetComponent<UILabel>();
        if (label != null)
        {
            string url = label.GetUrlAtPosition(UICamera.lastHit.point);
            if (!string.IsNullOrEmpty(url))
            {
                Application.OpenURL(url);
            }
        }
    }
}

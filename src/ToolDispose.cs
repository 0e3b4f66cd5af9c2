using UnityEngine;

public class ToolDispose
{
    // 多语言文字
    public static string GetLangMsg(int pId)
    {
        return MulLan.GetText(pId);
    }

    /// <summary>
    /// Finds a child by name at any depth below pParent, nearer levels first; null when none.
    /// </summary>
    public static Transform GetChild(Transform pParent, string pName)
    {
        if (pParent == null)
        {
            return null;
        }
        Transform child = pParent.Find(pName);
        if (child != null)
        {
            return child;
        }
        for (int i = 0; i < pParent.childCount; i++)
        {
            child = GetChild(pParent.GetChild(i), pName);
            if (child != null)
            {
                return child;
            }
        }
        return null;
    }

    // 手机震动
    public static void Vibrate()
    {
#if UNITY_ANDROID || UNITY_IPHONE
        Handheld.Vibrate();
#endif
    }
}

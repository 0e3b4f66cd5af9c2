using UnityEngine;

/// <summary>
/// Screen adaption and small helpers shared by the screens.
/// </summary>
public class UIGlobal
{
    /// <summary>
    /// UI height in UI units; the width follows the screen's aspect.
    /// </summary>
    public static int manualHeight = 720;
    public static float Width = 1280;

    public static void AdaptiveUI()
    {
        if (Screen.height <= 0)
            return;
        Width = manualHeight * (float)Screen.width / Screen.height;
    }

    public static void AddChild(Transform pChild, Transform pParent)
    {
        pChild.parent = pParent;
        pChild.localPosition = Vector3.zero;
        pChild.localScale = Vector3.one;
        pChild.gameObject.layer = pParent.gameObject.layer;
    }

    /// <summary>
    /// Shrinks content, keeping its aspect, so it fits inside border.
    /// </summary>
    public static void Resize(UISprite pContent, UISprite pBorder)
    {
        if (pContent.width <= 0 || pContent.height <= 0)
            return;
        float scale = Mathf.Min((float)pBorder.width / pContent.width, (float)pBorder.height / pContent.height);
        if (scale < 1)
        {
            pContent.width = (int)(pContent.width * scale);
            pContent.height = (int)(pContent.height * scale);
        }
    }

    /// <summary>
    /// Icon of a dropped item: a part shows its image, anything else "Prop" + id.
    /// </summary>
    public static void SetPropFace(UISprite pImg, int pId)
    {
        PeiJian pj = CsvTable<PeiJian>.GetRow(pId);
        Img img = pj == null ? null : CsvTable<Img>.GetRow(pj.ImgID);
        pImg.spriteName = img != null ? img.Name : "Prop" + pId;
    }
}

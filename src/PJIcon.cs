/*
 * Draws a piece icon: the content sprite comes from the piece's image row and the border sprite
 * and tint color from its color entry. A missing piece falls back to table row 1.
 */
using UnityEngine;

public class PJIcon : MonoBehaviour
{
    public UISprite content;
    public UISprite border;

    /// <summary>
    /// Set by SetIcon from the piece's color entry.
    /// </summary>
    public Color color { get; private set; }

    public PeiJian SetIcon(int id, int maxWidth = 100)
    {
        var pj = CsvTable<PeiJian>.GetRow(id);
        if (pj == null)
        {
            pj = CsvTable<PeiJian>.GetRow(1);
            Debug.LogError("Peijian Null!!");
        }
            

        string icon = CsvTable<Img>.GetRow(pj.ImgID).Name;

        var colorData = PJGlobal.instance[pj.Color];
        border.spriteName = colorData.borderName;
        color = colorData.value;

        // Resizing runs only when the sprite actually changes, so repeated SetIcon calls with the
        // same piece keep the current size.
        bool change = (icon != content.spriteName);
        content.spriteName = icon;

        if (change)
        {
            content.MakePixelPerfect();
            UIGlobal.Resize(content, border);
        }

        return pj;
    }

    /// <summary>
    /// Copies only the two sprite names; the color property of the target is not changed.
    /// </summary>
    public virtual void Paste(PJIcon icon)
    {
        icon.content.spriteName = content.spriteName;
        icon.border.spriteName = border.spriteName;
    }

    protected virtual void Awake()
    {
    }
}

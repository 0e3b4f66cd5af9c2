// Stand-in for NGUI (third-party Unity UI kit): UIWidget, the base of NGUI's drawn elements; keeps its size, depth, colour and pivot.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    // Serialized values, under NGUI's own field names so prefab placeholders can set them.
    protected int mWidth = 100;
    protected int mHeight = 100;
    protected int mDepth = 0;
    protected Color mColor = Color.white;
    protected Pivot mPivot = Pivot.Center;

    public GameObject cachedGameObject { get { return gameObject; } }

    public virtual int width { get { return mWidth; } set { mWidth = value; } }
    public virtual int height { get { return mHeight; } set { mHeight = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public Color color { get { return mColor; } set { mColor = value; } }
    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor = new Color(mColor.r, mColor.g, mColor.b, value); }
    }

    /// <summary>
    /// Where the pivot sits in the widget, from (0,0) at the bottom left to (1,1) at the top right.
    /// </summary>
    public Vector2 pivotOffset
    {
        get
        {
            int p = (int)mPivot;
            return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
        }
    }

    /// <summary>
    /// Snaps the widget to whole pixels: integer local position and unit scale.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
        transform.localScale = Vector3.one;
    }
}

// Stand-in for NGUI (third-party Unity UI kit): UIPanel, the clipping container of widgets; keeps its clip size and offset.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    // Clip size; 0 means no clipping, and the panel then spans the screen.
    protected float mWidth = 0f;
    protected float mHeight = 0f;
    protected Vector2 mClipOffset = Vector2.zero;

    public float width { get { return mWidth > 0f ? mWidth : Screen.width; } }
    public float height { get { return mHeight > 0f ? mHeight : Screen.height; } }
    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }
}

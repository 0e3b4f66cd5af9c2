// Stand-in for NGUI (third-party Unity UI kit): UILabel, a text widget; keeps its text with NGUI's [..] markup.
using UnityEngine;

public class UILabel : UIWidget
{
    protected string mText = "";

    public string text { get { return mText; } set { mText = value; } }

    /// <summary>
    /// The address of the [url=...] link under the position. Nothing is laid out here, so this is the
    /// first link of the text, or null when it has none.
    /// </summary>
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        const string open = "[url=";
        int start = mText == null ? -1 : mText.IndexOf(open);
        if (start < 0)
        {
            return null;
        }
        start += open.Length;
        int end = mText.IndexOf(']', start);
        return end < 0 ? null : mText.Substring(start, end - start);
    }
}

// Stand-in for NGUI (third-party Unity UI kit): UITooltip, the single tooltip of the UI; keeps the last text shown.
using UnityEngine;

public class UITooltip : MonoBehaviour
{
    /// <summary>
    /// The text of the last ShowText call; null or empty means the tooltip is hidden.
    /// </summary>
    public static string lastText { get; private set; }

    public static void ShowText(string text)
    {
        lastText = text;
    }
}

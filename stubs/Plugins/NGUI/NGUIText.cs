// Stand-in for NGUI (third-party Unity UI kit): NGUIText, the colour-markup helpers of NGUI's text.
using UnityEngine;

public static class NGUIText
{
    /// <summary>
    /// The colour as the "RRGGBB" hex of NGUI's [RRGGBB] markup; alpha is left out.
    /// </summary>
    public static string EncodeColor24(Color c)
    {
        return Byte(c.r) + Byte(c.g) + Byte(c.b);
    }

    static string Byte(float v)
    {
        return ((int)System.Math.Round(Mathf.Clamp01(v) * 255f)).ToString("X2");
    }
}

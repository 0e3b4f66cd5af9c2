using UnityEngine;

/// <summary>
/// Row of the StoryAction table: the settings of one story step that the story XML refers to.
/// </summary>
public class StoryAction
{
    public int ID;
    /// <summary>
    /// StoryUI id, message id, rotation, clickable, hide on click, [focus effect visible].
    /// </summary>
    public int[] UITip;
    /// <summary>
    /// Animation id, play count.
    /// </summary>
    public int[] UIAni;
    public float SleepTime;
    /// <summary>
    /// x;y of the pointer offset.
    /// </summary>
    public float[] Offset;
    /// <summary>
    /// x;y of the message offset.
    /// </summary>
    public float[] MsgPos;

    public Vector2 UIOffset
    {
        get { return ToVector2(Offset); }
    }

    public Vector2 MsgOffset
    {
        get { return ToVector2(MsgPos); }
    }

    private static Vector2 ToVector2(float[] pValues)
    {
        if (pValues == null || pValues.Length < 2)
            return new Vector2(0, 0);
        return new Vector2(pValues[0], pValues[1]);
    }
}

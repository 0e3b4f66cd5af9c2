/// <summary>
/// One segment of a notice text. Empty color or url means plain text (see NoticeBar.ResolveStringToText).
/// </summary>
public class ContentData
{
    public string str = string.Empty;
    public string color = string.Empty;
    public string url = string.Empty;
}

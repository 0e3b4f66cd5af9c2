/// <summary>
/// A notice as the server sends it: content is base64 of a JSON array of ContentData.
/// </summary>
public class NoticeGetResponceRaw
{
    public int id;
    public int type;
    public string title;
    public string content;
    public string picture;
    public string url;
}

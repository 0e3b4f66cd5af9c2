using System.Collections.Generic;

/// <summary>
/// A notice as the game keeps it. type 1 text, 2 picture, 3 picture and link; status 1 is read.
/// </summary>
public class NoticeGetResponce
{
    public int id;
    public int status;
    public int type;
    public string title;
    public List<ContentData> content;
    public string picture;
    public string url;
}

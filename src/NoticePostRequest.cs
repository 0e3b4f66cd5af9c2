/// <summary>
/// Plain data with two integer fields, mid and status, for a notice post.
/// </summary>
public class NoticePostRequest
{
    public int mid;
    public int status;
}

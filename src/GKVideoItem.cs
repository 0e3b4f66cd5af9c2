/// <summary>
/// One level's uploaded video, kept under gkId in GKVideo.videos.
/// </summary>
public class GKVideoItem
{
    public int gkId;
    public string field;
    public string title;
    public float value;
    public string unit;
    public int sortType;
    public string url;
}

public class UploadVideoPostResponse
{
    public int gkId;
    public string title;
    public float value;
}

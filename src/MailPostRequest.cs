/// <summary>
/// Posted data holding a mail's mid and a status value.
/// </summary>
public class MailPostRequest
{
    public int mid;
    public int status;
}

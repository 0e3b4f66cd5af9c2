/// <summary>
/// The name is also the server path the request goes to: notice is sent to "/notice".
/// </summary>
public enum HttpRequestType
{
    notice
}

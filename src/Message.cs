/// <summary>
/// Reply of the game server: err 0 is success, data holds the payload.
/// </summary>
public class Message<T>
{
    public int err;
    public T data;
}

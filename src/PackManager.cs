/// <summary>
/// Coin holds the coins gathered in the race being played; the settlement adds them to the pack.
/// </summary>
public class PackManager
{
    public static readonly PackManager Instance = new PackManager();

    public static int Coin;

    public void Init()
    {
        Coin = 0;
    }
}

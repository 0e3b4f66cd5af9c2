// Stand-in for VOFrame (outside Android SDK started with the app's key and package name): keeps what it is given.
public class VOFrame
{
    public static string key { get; private set; }
    public static string packageName { get; private set; }

    public static void Init(string pKey, string pPackageName)
    {
        key = pKey;
        packageName = pPackageName;
    }
}

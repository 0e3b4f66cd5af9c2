using System;

public class HttpUtility
{
    //1 已登录 0 未登录
    public static int Login_state = 0;

    /// <summary>
    /// Time since 1970-01-01 UTC as text: seconds when inSeconds is true, milliseconds otherwise.
    /// </summary>
    public static string GetTimeStamp(bool inSeconds = true)
    {
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        if (inSeconds)
        {
            return Convert.ToInt64(ts.TotalSeconds).ToString();
        }
        return Convert.ToInt64(ts.TotalMilliseconds).ToString();
    }

    /// <summary>
    /// Seconds from 1970-01-01 UTC to the given time; a local time is converted first.
    /// </summary>
    public static double GetTimeStamp(DateTime time)
    {
        TimeSpan ts = time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        return Math.Floor(ts.TotalSeconds);
    }
}

// Stand-in for the DataEye analytics SDK: DCAgent, starts and stops the SDK (each call is one console line).
public class DCAgent
{
    static readonly DCAgent s_Instance = new DCAgent();

    public static DCAgent getInstance()
    {
        return s_Instance;
    }

    public static void setReportMode(DCReportMode mode)
    {
        DataEyeLog.Write("DCAgent.setReportMode", mode);
    }

    public void initWithAppIdAndChannelId(string appId, string channelId)
    {
        DataEyeLog.Write("DCAgent.initWithAppIdAndChannelId", appId, channelId);
    }

    public static void onKillProcessOrExit()
    {
        DataEyeLog.Write("DCAgent.onKillProcessOrExit");
    }
}

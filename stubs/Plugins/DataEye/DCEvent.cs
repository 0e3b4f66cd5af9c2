// Stand-in for the DataEye analytics SDK: DCEvent, custom event reports (each one console line).
public class DCEvent
{
    public static void onEvent(string eventId)
    {
        DataEyeLog.Write("DCEvent.onEvent", eventId);
    }

    public static void onEvent(string eventId, string label)
    {
        DataEyeLog.Write("DCEvent.onEvent", eventId, label);
    }
}

// Stand-in for the DataEye analytics SDK: DCCoin, reports of game coins spent and earned (each one console line).
public class DCCoin
{
    public static void lost(string reason, string coinType, long lost, long left)
    {
        DataEyeLog.Write("DCCoin.lost", reason, coinType, lost, left);
    }

    public static void gain(string reason, string coinType, long gain, long left)
    {
        DataEyeLog.Write("DCCoin.gain", reason, coinType, gain, left);
    }
}

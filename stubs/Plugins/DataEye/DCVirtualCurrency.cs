// Stand-in for the DataEye analytics SDK: DCVirtualCurrency, reports of real-money payments (each one console line).
public class DCVirtualCurrency
{
    public static void paymentSuccess(string orderId, string iapId, double currencyAmount, string currencyType, string paymentType)
    {
        DataEyeLog.Write("DCVirtualCurrency.paymentSuccess", orderId, iapId, currencyAmount, currencyType, paymentType);
    }
}

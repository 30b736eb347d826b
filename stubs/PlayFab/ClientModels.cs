// Stand-in for PlayFab's client models of receipt validation: the requests (receipt, currency,
// price in cents) and their results.
namespace PlayFab.ClientModels
{
    public class PlayFabRequestCommon
    {
    }

    public class ValidateGooglePlayPurchaseRequest : PlayFabRequestCommon
    {
        public string ReceiptJson;
        public string Signature;
        public string CurrencyCode;
        public int PurchasePrice;
    }

    public class ValidateIOSReceiptRequest : PlayFabRequestCommon
    {
        public string ReceiptData;
        public string CurrencyCode;
        public int PurchasePrice;
    }

    public class ValidateGooglePlayPurchaseResult
    {
    }

    public class ValidateIOSReceiptResult
    {
    }
}

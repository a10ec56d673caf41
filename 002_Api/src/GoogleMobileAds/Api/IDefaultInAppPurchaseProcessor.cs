/*
 * Contract for validating SKUs and completing default in-app purchases, with an Android key.
 */
namespace GoogleMobileAds.Api
{
    public interface IDefaultInAppPurchaseProcessor
    {
        bool IsValidPurchase(string sku);

        string AndroidPublicKey { get; }

        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);
    }
}

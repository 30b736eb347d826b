// Stand-in for Unity IAP's entry point: Initialize hands the builder's products to the stand-in
// store (StandInStore), which answers the listener at once.
namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInStore.Initialize(listener, builder);
        }
    }
}

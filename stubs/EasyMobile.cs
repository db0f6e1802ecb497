// Stand-in for the EasyMobile in-app purchasing service: the store answers unpaid; only a test switches it to paid.
using System;

namespace EasyMobile
{
    public class IAPProduct
    {
        public string Name;
    }

    public static class InAppPurchasing
    {
        internal static bool paid;

        public static event Action<IAPProduct> PurchaseCompleted;
        public static event Action<IAPProduct> PurchaseFailed;

        public static void Purchase(string productName)
        {
            var product = new IAPProduct { Name = productName };
            (paid ? PurchaseCompleted : PurchaseFailed)?.Invoke(product);
        }

        public static void RestorePurchases()
        {
        }
    }
}

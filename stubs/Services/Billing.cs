// Stand-in for the store's billing: always unpaid. Only a test's own call to CompletePurchase marks a purchase done.
using System;
using UnityEngine;

namespace AlvoLor.Billing
{
    public class Product : UnityEngine.Object
    {
        public string Id;
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public static class BillingManager
    {
        public static event Action<Product> OnPurchaseCompleted;
        public static event Action<Product, PurchaseFailureReason> OnPurchaseFailed;

        public static void InitiatePurchase(Product product)
        {
            if (OnPurchaseFailed != null)
            {
                OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }

        public static void CompletePurchase(Product product)
        {
            if (OnPurchaseCompleted != null)
            {
                OnPurchaseCompleted(product);
            }
        }
    }
}

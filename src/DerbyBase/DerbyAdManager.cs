/*
 * Tracks whether ads have been removed by a purchase and keeps that flag in PlayerPrefs.
 */
using System;
using AlvoLor.Billing;
using UnityEngine;

namespace DerbyBase
{
    public static class DerbyAdManager
    {
        private const string RemoveAdsProductId = "remove_ads";

        public static event Action<bool> OnAreAdsRemovedChanged;

        public static bool AreAdsRemoved
        {
            get { return PlayerPrefs.GetInt("AdsRemoved", 0) == 1; }
        }

        /// <summary>
        /// Runs before the first use of any member, so purchases are only observed once this class
        /// has been touched.
        /// </summary>
        static DerbyAdManager()
        {
            BillingManager.OnPurchaseCompleted += OnPurchaseCompleted;
        }

        private static void OnPurchaseCompleted(Product product)
        {
            if (product.Id != RemoveAdsProductId)
            {
                return;
            }

            // Written to disk at once instead of waiting for the application to quit.
            PlayerPrefs.SetInt("AdsRemoved", 1);
            PlayerPrefs.Save();
            if (OnAreAdsRemovedChanged != null)
            {
                OnAreAdsRemovedChanged(true);
            }
        }
    }
}

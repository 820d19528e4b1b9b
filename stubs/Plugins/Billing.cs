// Stand-in for the app store's billing service behind IAPManager. Every purchase answers unpaid on
// the next frame; only a test's own call to ApproveForTest makes it answer paid, once, for that
// product. Restore answers the products that were paid for.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Billing
{
    public static class Store
    {
        static readonly HashSet<string> approved = new HashSet<string>();
        static readonly HashSet<string> paidFor = new HashSet<string>();
        public static bool initialized;

        public static void Initialize() { initialized = true; }

        /// <summary>For tests only: the store then answers paid for this product.</summary>
        public static void ApproveForTest(string productId) { approved.Add(productId); }

        public static void Purchase(string productId, Action<bool> result)
        {
            bool paid = approved.Remove(productId);
            if (paid) paidFor.Add(productId);
            PlayerLoop.NextFrame(() => result(paid));
        }

        /// <summary>Answers the products that the store has been paid for.</summary>
        public static void Restore(Action<IEnumerable<string>> result)
        {
            var products = new List<string>(paidFor);
            PlayerLoop.NextFrame(() => result(products));
        }
    }
}

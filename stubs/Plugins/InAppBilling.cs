// Stand-in for the Plugin.InAppBilling package (Plugin.InAppBilling and
// Plugin.InAppBilling.Abstractions): only the members that ActivityMain, BillingController and
// StoreController use. Not the real plug-in; billing is not rebuilt here.
//
// Behaviour: supported and always connects. It knows no products until a test loads some, and
// answers unpaid: every purchase fails with PurchaseError.UserCancelled (the player did not pay),
// except the one purchase right after a test calls PayNextPurchase().

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.InAppBilling.Abstractions;

namespace Plugin.InAppBilling
{
    internal static class CrossInAppBilling
    {
        public static bool IsSupported => true;

        /// <summary>One shared billing object for the whole program.</summary>
        public static InAppBillingImplementation Current { get; } = new InAppBillingImplementation();
    }

    internal sealed class InAppBillingImplementation
    {
        private readonly object gate = new object();
        private readonly Dictionary<string, InAppBillingProduct> products = new Dictionary<string, InAppBillingProduct>();
        /// <summary>Purchases paid for and not yet consumed, by token.</summary>
        private readonly Dictionary<string, InAppBillingPurchase> unconsumed = new Dictionary<string, InAppBillingPurchase>();
        private bool payNext;

        internal InAppBillingImplementation() { }

        /// <summary>Nothing comes back from an Android activity on the desktop: does nothing.</summary>
        public static void HandleActivityResult(int requestCode, global::Android.App.Result resultCode, global::Android.Content.Intent data)
        {
        }

        public Task<bool> ConnectAsync() => Task.FromResult(true);

        public Task DisconnectAsync() => Task.CompletedTask;

        /// <summary>The loaded products whose id is asked for, in the order asked; empty when none.</summary>
        public Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds)
        {
            lock (gate)
            {
                var found = (productIds ?? Array.Empty<string>())
                    .Where(id => id != null && products.ContainsKey(id))
                    .Distinct()
                    .Select(id => products[id])
                    .ToList();
                return Task.FromResult<IEnumerable<InAppBillingProduct>>(found);
            }
        }

        /// <summary>
        /// Unpaid: throws InAppBillingPurchaseException (UserCancelled), unless PayNextPurchase()
        /// was called; then this one purchase succeeds with the asked id, a fresh token and the
        /// given payload.
        /// </summary>
        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string verifyPurchasePayload)
        {
            lock (gate)
            {
                if (!payNext)
                {
                    return Task.FromException<InAppBillingPurchase>(
                        new InAppBillingPurchaseException(PurchaseError.UserCancelled, "The player did not pay."));
                }
                payNext = false;
                var purchase = new InAppBillingPurchase
                {
                    ProductId = productId,
                    PurchaseToken = Guid.NewGuid().ToString("N"),
                    Payload = verifyPurchasePayload,
                };
                unconsumed[purchase.PurchaseToken] = purchase;
                return Task.FromResult(purchase);
            }
        }

        /// <summary>The purchase for a token issued by a paid, not yet consumed purchase of that product; null otherwise.</summary>
        public Task<InAppBillingPurchase> ConsumePurchaseAsync(string productId, string purchaseToken)
        {
            lock (gate)
            {
                if (purchaseToken != null
                    && unconsumed.TryGetValue(purchaseToken, out var purchase)
                    && purchase.ProductId == productId)
                {
                    unconsumed.Remove(purchaseToken);
                    return Task.FromResult(purchase);
                }
                return Task.FromResult<InAppBillingPurchase>(null);
            }
        }

        /// <summary>For tests only: makes these products known to the store (replacing any with the same id).</summary>
        internal void LoadProducts(params InAppBillingProduct[] newProducts)
        {
            lock (gate)
            {
                foreach (var product in newProducts ?? Array.Empty<InAppBillingProduct>())
                {
                    products[product.ProductId] = product;
                }
            }
        }

        /// <summary>For tests only: the next purchase (only that one) is paid.</summary>
        internal void PayNextPurchase()
        {
            lock (gate)
            {
                payNext = true;
            }
        }
    }
}

namespace Plugin.InAppBilling.Abstractions
{
    internal enum ItemType
    {
        InAppPurchase,
        Subscription,
    }

    internal enum PurchaseError
    {
        UserCancelled,
    }

    internal class InAppBillingProduct
    {
        public string ProductId { get; set; }
        public string LocalizedPrice { get; set; }
        public long MicrosPrice { get; set; }
        public string CurrencyCode { get; set; }
    }

    internal class InAppBillingPurchase
    {
        public string ProductId { get; set; }
        public string PurchaseToken { get; set; }
        public string Payload { get; set; }
    }

    internal class InAppBillingPurchaseException : Exception
    {
        public InAppBillingPurchaseException(PurchaseError error, string message) : base(message)
        {
            PurchaseError = error;
        }

        public PurchaseError PurchaseError { get; }
    }
}

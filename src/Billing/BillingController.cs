/*
 * Wraps the cross-platform in-app billing plugin for two jobs: fetching product details for a set
 * of SKUs and buying a consumable item that adds hints. Each method first checks platform support,
 * then connects, works and disconnects in a finally block, so the connection is released on every
 * path after the connect attempt. Any failure comes back as null or false instead of an exception.
 * A purchase raises the player's hint count only after the store has accepted the consume call.
 */
using System.Threading.Tasks;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using System.Collections.Generic;
using System;
using WordSlide.Analytics;
using WordSlide.Store;

namespace WordSlide.Billing
{
    internal static class BillingController
    {
        /// <summary>
        /// Payload sent with each purchase and compared with the payload on the returned purchase;
        /// on a mismatch the purchase is neither consumed nor granted.
        /// </summary>
        private const string PAYLOAD = "com.example.wordslide";

        /// <summary>
        /// Grants the item locally by adding its Amount to the player's hints; PurchaseConsumable
        /// calls it only after consumption returns a result.
        /// </summary>
        private static void Consume(StoreItem item)
        {
            GameRoot.Instance.Player.IncreaseHints(item.Amount);
        }

        /// <summary>
        /// Returns the store's product info for the given SKUs, or null when billing is
        /// unsupported, the connection fails or any exception is thrown.
        /// </summary>
        internal static async Task<IEnumerable<InAppBillingProduct>> GetProductDetailsAsync(string[] skuData)
        {
            if (!CrossInAppBilling.IsSupported)
            {
                return null;
            }

            var billing = CrossInAppBilling.Current;

            try
            {
                var connected = await billing.ConnectAsync();

                if (!connected)
                {
                    return null;
                }

                var result = await billing.GetProductInfoAsync(ItemType.InAppPurchase, skuData);

                return result;

            }
            catch (InAppBillingPurchaseException)
            {
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs on every exit from the try, including the early return when ConnectAsync
                // reports false.
                await billing.DisconnectAsync();
            }
            return null;
        }

        /// <summary>
        /// Returns true only when support, connection, purchase, payload check and consumption all
        /// succeed and the hints have been granted.
        /// </summary>
        internal static async Task<bool> PurchaseConsumable(StoreItem item)
        {
            if (!CrossInAppBilling.IsSupported)
            {
                return false;
            }

            var billing = CrossInAppBilling.Current;

            try
            {
                var connected = await billing.ConnectAsync();

                if (!connected)
                {
                    return false;
                }

                var purchase = await billing.PurchaseAsync(item.Sku, ItemType.InAppPurchase, PAYLOAD);

                if (purchase == null)
                {
                    return false;
                }

                if (purchase.Payload != PAYLOAD)
                {
                    return false;
                }
                // A null consume result skips the grant and falls through to return false.
                var consume = await billing.ConsumePurchaseAsync(purchase.ProductId, purchase.PurchaseToken);
                if (consume != null)
                {
                    Consume(item);
                    return true;
                }
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                // Purchase errors are reported to analytics by the error's name; any other
                // exception only leads to false.
                AnalyticsController.InAppPurchaseException(purchaseEx.PurchaseError.ToString());
            }
            catch (Exception)
            {
            }
            finally
            {
                await billing.DisconnectAsync();
            }
            return false;
        }
    }
}

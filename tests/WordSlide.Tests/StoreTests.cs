/*
 * Tests the hint store through its controller. The store screen is pushed over home, and private
 * fields of the controller and its item views are read by reflection to find a pack by its SKU. A
 * purchase is paid by calling PayNextPurchase on the billing plugin's current instance before the
 * tap; the unpaid test leaves that call out. Prices come from products fed in with LoadProducts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;
using WordSlide.Screen;
using WordSlide.Store;
using Xunit;

namespace WordSlide.Tests
{
    [Collection("game")]
    public class StoreTests
    {
        readonly GameFixture fixture;

        public StoreTests(GameFixture fixture) { this.fixture = fixture; }

        static StoreController OpenStore()
        {
            Play.Home();
            // Opens the store by adding its screen directly. Play.Settle runs before the top
            // screen's controller is taken.
            ScreenController.AddScreen(new StoreScreen());
            Play.Settle();
            return Play.Controller<StoreController>(Play.Top);
        }

        static List<StoreItem> Items(StoreController store) =>
            (List<StoreItem>)typeof(StoreController).GetField("items", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(store);

        static StoreItemView PackView(StoreController store, string sku) =>
            Play.View<StoreItemView>(store, v => typeof(StoreItemView).GetField("item", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(v) == Items(store).First(i => i.Sku == sku));

        [Fact]
        public void UnpaidPurchaseLeavesTheHintsAsTheyWere()
        {
            fixture.Run(() =>
            {
                int hints = Play.Player.Hints;
                StoreController store = OpenStore();
                Play.Tap(PackView(store, "hints_10"));
                Assert.Equal(hints, fixture.Game.Db.GetPlayer().Hints);
            });
        }

        [Fact]
        public void PaidPurchaseAddsThePackAndRecordsThePurchase()
        {
            fixture.Run(() =>
            {
                // Ads are switched on and saved first, so the later check that they are off shows
                // the purchase turned them off.
                Play.Player.ShouldSeeAds = true;
                Play.Player.Save();
                int hints = Play.Player.Hints;
                StoreController store = OpenStore();
                // The expected gain is the pack's own Amount, not a number read from its SKU.
                int amount = Items(store).First(i => i.Sku == "hints_25").Amount;

                CrossInAppBilling.Current.PayNextPurchase();
                Play.Tap(PackView(store, "hints_25"));

                Assert.Equal(hints + amount, fixture.Game.Db.GetPlayer().Hints);
                Assert.False(fixture.Game.Db.GetPlayer().ShouldSeeAds);
            });
        }

        [Fact]
        public void PacksShowTheirPricesAndTheBestValueIsMarked()
        {
            fixture.Run(() =>
            {
                // MicrosPrice is in millionths of the currency unit, so 990000 is 0.99. The
                // products are loaded before the store opens so that its items can show these
                // prices.
                CrossInAppBilling.Current.LoadProducts(
                    new InAppBillingProduct { ProductId = "hints_10", LocalizedPrice = "£0.99", MicrosPrice = 990000, CurrencyCode = "GBP" },
                    new InAppBillingProduct { ProductId = "hints_25", LocalizedPrice = "£1.99", MicrosPrice = 1990000, CurrencyCode = "GBP" },
                    new InAppBillingProduct { ProductId = "hints_60", LocalizedPrice = "£0.49", MicrosPrice = 490000, CurrencyCode = "GBP" },
                    new InAppBillingProduct { ProductId = "hints_100", LocalizedPrice = "£9.99", MicrosPrice = 9990000, CurrencyCode = "GBP" });
                List<StoreItem> items = Items(OpenStore());

                // Items keep the store's order, and each shows its product's localized price
                // unchanged.
                Assert.Equal(new[] { "£0.99", "£1.99", "£0.49", "£9.99" }, items.Select(i => i.Price));
                // hints_60 is given the lowest price of the four, and it alone must be marked
                // BEST.
                Assert.Equal(new[] { "hints_60" }, items.Where(i => i.ValType == StoreItem.ValueType.BEST).Select(i => i.Sku));
            });
        }
    }
}

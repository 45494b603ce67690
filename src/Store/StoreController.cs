/*
 * Runs the in-app store. StoreController builds four hint packs, asks the billing layer for their
 * localized prices and handles purchases. StoreViewContainer lays the packs out in a square grid,
 * with a countdown banner on top during a sale. StoreItemView draws and animates each pack. Prices
 * load in the background after layout, so packs first draw with an empty price. One
 * isInPurchasingFlow flag keeps price loading and purchases from overlapping, and the controller
 * rebuilds everything when the sale flag changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Plugin.InAppBilling.Abstractions;

using WordSlide.Analytics;
using WordSlide.Animation.Animations;
using WordSlide.Animation.Interpolators;
using WordSlide.Billing;
using WordSlide.Content;
using WordSlide.Hud;
using WordSlide.Screen;
using WordSlide.Sound;

using static WordSlide.Utils.DrawingUtils;

namespace WordSlide.Store {
    /// <summary>
    /// Owns the item list and the single StoreViewContainer. Item views call back into it through
    /// IStoreController.
    /// </summary>
    class StoreController : ControllerBase, IStoreController, IHudController {
        /// <summary>
        /// Shared by GetPricesAsync and AmountSelected. While it is set, each of them returns at
        /// once, so a purchase cannot start during price loading or during another purchase.
        /// </summary>
        private bool isInPurchasingFlow;
        /// <summary>
        /// Sale state at the last Init. Update compares it with the live flag to know when to
        /// rebuild.
        /// </summary>
        private bool wasSaleOn;
        /// <summary>
        /// True during Init, so Update and Draw skip frames while items and views are being
        /// replaced.
        /// </summary>
        private bool isInitialising;
        private List<StoreItem> items;

        /// <summary>
        /// First() throws if no StoreViewContainer is present, so Init must add one before calling
        /// GeneratePortraitGraphics.
        /// </summary>
        private StoreViewContainer container => ViewContainers.OfType<StoreViewContainer>().First();

        internal StoreController() {
            Init();
            AnalyticsController.OpenedStore();
        }

        private void Init() {
            isInitialising = true;
            wasSaleOn = GameRoot.Instance.IsSaleOn;
            // During a sale the 25 and 100 packs grant 43 and 175 hints, shown as 25+18 and 100+75
            // with the badge +75% free!, since (int)(0.75 * 100) is 75. Outside a sale their
            // badges read great! and best!. The 10 and 60 packs have no custom text or badge.
            items = new List<StoreItem>() {
                new StoreItem(10, AssetController.Hints10, "hints_10"),
                new StoreItem(GameRoot.Instance.IsSaleOn ? 43 : 25, AssetController.Hints25, "hints_25") {
                    Text = $"{(GameRoot.Instance.IsSaleOn ? "25+" + Convert.ToString(18) : Convert.ToString(25))}",
                    ExtraText = GameRoot.Instance.IsSaleOn ? $"+{(int)(0.75 * 100)}% free!" : "great!"
                },
                new StoreItem(60, AssetController.Hints60, "hints_60"),
                new StoreItem(GameRoot.Instance.IsSaleOn ? 175 : 100, AssetController.Hints100, "hints_100") {
                    Text = $"{(GameRoot.Instance.IsSaleOn ? "100+" + Convert.ToString(75) : Convert.ToString(100))}",
                    ExtraText = GameRoot.Instance.IsSaleOn ? $"+{(int)(0.75 * 100)}% free!" : "best!"
                },
            };
            // Clearing first keeps exactly one container when Init reruns after a sale change.
            ViewContainers.Clear();
            ViewContainers.Add(new StoreViewContainer(this, items));
            GeneratePortraitGraphics();
            // Not awaited. Prices arrive later and are written into the same StoreItem objects the
            // item views hold.
            GetPricesAsync();
            isInitialising = false;
        }

        private async Task GetPricesAsync() {
            if (isInPurchasingFlow) {
                return;
            }

            isInPurchasingFlow = true;
            var skus = from item in items select item.Sku;
            // All skus are requested, but only non-rewarded items take prices below. An item with
            // no matching product keeps the empty price set by its constructor.
            var products = await BillingController.GetProductDetailsAsync(skus.ToArray());
            foreach (var item in from item in items where !item.IsRewardedVideo select item) {
                var matchingProduct = products.FirstOrDefault<InAppBillingProduct>(p => p.ProductId == item.Sku);
                if (matchingProduct != null) {
                    item.Price = matchingProduct.LocalizedPrice;
                    item.MicroPrice = matchingProduct.MicrosPrice;
                    item.CurrencyCode = matchingProduct.CurrencyCode;
                }
            }

            // ValueRatio is hints per micro-unit of price, so the cheapest per hint wins. For
            // example, 100 hints at 2,000,000 micros gives 0.00005. Unpriced items score 0. The
            // sort is stable, so if no price arrived the first item, the 10-hint pack, is marked
            // BEST.
            items.OrderByDescending(item => item.ValueRatio).FirstOrDefault().ValType = StoreItem.ValueType.BEST;
            isInPurchasingFlow = false;
        }

        internal override void GeneratePortraitGraphics() {
            // The container takes the controller's full bounds before the base class generates
            // graphics.
            container.SetOriginalBounds(Bounds);
            base.GeneratePortraitGraphics();
        }

        public async Task AmountSelected(StoreItem item) {
            if (isInPurchasingFlow) {
                return;
            }
            isInPurchasingFlow = true;

            SoundController.Play(SoundController.SoundType.MENU_OPTION);
            // Rewarded-video items only go on if the player may watch an ad. No billing or
            // analytics call is made for them.
            if (item.IsRewardedVideo) {
                if (!GameRoot.Instance.Player.CanWatchAd) {
                    return;
                }
            } else {
                AnalyticsController.AttemptedPurchase(item.Amount);
                // The transaction is logged and the player's purchase recorded only when the
                // billing call reports success.
                if (await BillingController.PurchaseConsumable(item)) {
                    AnalyticsController.Transaction(item);
                    GameRoot.Instance.Player.MadePurchase();
                }
            }
            isInPurchasingFlow = false;
        }

        public void GoBack() {
            ScreenController.RemoveScreen();
        }

        public override void Update(GameTime gameTime) {
            if (isInitialising) {
                return;
            }

            base.Update(gameTime);
            // A sale starting or ending while the store is open rebuilds items, views and prices
            // with the new amounts.
            if (wasSaleOn != GameRoot.Instance.IsSaleOn) {
                Init();
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
            if (isInitialising) {
                return;
            }

            base.Draw(gameTime, spriteBatch);
        }
    }
    /// <summary>
    /// Data for one hint pack. The controller fills the price fields after construction, and the
    /// view reads them each frame.
    /// </summary>
    class StoreItem {
        internal enum ValueType {
            NORMAL,
            GOOD,
            BEST
        }
        internal int Amount;
        internal bool IsRewardedVideo;
        internal bool HasText => Text != null && Text != "";
        internal string Text;
        internal bool HasExtraText => ExtraText != null && ExtraText != "";
        internal string ExtraText;
        internal string Sku;
        /// <summary>
        /// Price starts as the empty string from the constructors that take no price, so this stays
        /// false until a product price is copied in.
        /// </summary>
        internal bool HasReceivedPrice => Price != "";
        internal string Price;
        internal bool HasReceivedCurrencyCode => CurrencyCode != "";
        internal string CurrencyCode;

        internal bool HasReceivedMicroPrice => MicroPrice != 0;
        internal long MicroPrice;

        internal ValueType ValType;
        /// <summary>
        /// Zero when no price has arrived, which keeps unpriced items below priced ones when
        /// choosing the best value.
        /// </summary>
        internal float ValueRatio => MicroPrice != 0 ? (float)Amount / MicroPrice : 0;

        internal Texture2D Texture;

        internal StoreItem(int amount, Texture2D texture, string sku) : this(amount, texture, sku, "", ValueType.NORMAL) { }
        internal StoreItem(int amount, Texture2D texture, string sku, ValueType valType) : this(amount, texture, sku, "", valType) { }
        internal StoreItem(int amount, Texture2D texture, string sku, string price, ValueType valType = ValueType.NORMAL) {
            Amount = amount;
            Texture = texture;
            Sku = sku;
            Price = price;
            ValType = valType;
        }
    }
    /// <summary>
    /// Draws one pack as a card and forwards touches to the controller.
    /// </summary>
    class StoreItemView : ViewBase {
        private readonly IStoreController controller;
        private readonly StoreItem item;
        /// <summary>
        /// Set during Draw only when the badge is shown. It stays Empty until then, which
        /// suppresses the confetti.
        /// </summary>
        private Rectangle valueBounds;

        internal StoreItemView(IStoreController controller, StoreItem item) {
            Padding = new Padding(0.01f);

            this.controller = controller;
            this.item = item;
        }

        /// <summary>
        /// Bursts 25 confetti particles from the badge centre. NORMAL items get none, and so do
        /// cards not yet drawn with a badge.
        /// </summary>
        private void AnimateGoodValue() {
            if (item.ValType == StoreItem.ValueType.NORMAL || valueBounds == Rectangle.Empty) {
                return;
            }

            for (var i = 0; i < 25; i++) {
                Particles.ParticleController.AddParticle(new Particles.ConfettiParticle(new Vector2(valueBounds.Center.X, valueBounds.Center.Y), 1.5f * 1000f, 0));
            }
        }

        public override void AnimateIn() {
            base.AnimateIn();
            // AnimateGoodValue is passed to the slide-in animation as its callback.
            Animation.AnimationController.AddAnimation(new SlideInLeftAnimation(this, OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.SHORT, AnimateGoodValue));
        }

        internal override void ViewTouched() {
            base.ViewTouched();
            // The returned task is not awaited. AmountSelected guards against re-entry through its
            // own flag.
            controller.AmountSelected(item);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
            spriteBatch.Draw(AssetController.Pixel, Bounds, Utils.ColourUtils.GetColour(Utils.ColourUtils.ColourType.PRIMARY));

            // setup
            int headerHeight = (int)(Bounds.Height * 0.1f);
            // Card rows take 10, 20, 10, 35 and 25 percent of the height. For a 300x400 card the
            // badge is 100x40, the text row starts at Top+40, the hints label at Top+120, the
            // image at Top+160 and the button at Top+300.
            int headerWidth = Bounds.Width / 3;

            int textHeight = (int)(Bounds.Height * 0.2f);
            int costHeight = (int)(Bounds.Height * 0.1f);
            int imageHeight = (int)(Bounds.Height * 0.35f);
            int buttonHeight = (int)(Bounds.Height * 0.25f);
            // The button is twice its height wide but never wider than the card, so 300 wide with
            // a 100-tall button gives 200.
            int buttonWidth = Math.Min(Bounds.Width, buttonHeight * 2);

            // positions
            var valueRect = new Rectangle(Bounds.Right - headerWidth * 3 / 4, Bounds.Top - headerHeight / 2, headerWidth, headerHeight);
            // The badge straddles the card's top-right corner. It starts three quarters of its
            // width inside the right edge and half its height above the top. The text row begins
            // one badge height below the top.
            var textRect = new Rectangle(Bounds.Left, Bounds.Top + valueRect.Height, Bounds.Width, textHeight);
            var typeRect = new Rectangle(Bounds.Left, textRect.Bottom, Bounds.Width, costHeight);
            var imageRect = new Rectangle(Bounds.Left, typeRect.Bottom, Bounds.Width, imageHeight);

            var buttonRect = new Rectangle(Bounds.Center.X - buttonWidth / 2, imageRect.Bottom, buttonWidth, buttonHeight);
            // Shrinks the button by 10 percent of its height at top and bottom, so a 100-tall
            // button at Top+300 becomes 80 tall at Top+310.
            buttonRect.Inflate(0, -(int)(0.1f * buttonRect.Height));

            // do drawing
            if (item.HasExtraText) {
                valueBounds = valueRect;
                spriteBatch.Draw(AssetController.Pixel, valueRect, Utils.ColourUtils.GetColour(Utils.ColourUtils.ColourType.PRIMARY_DARKEST));
                DrawText(spriteBatch, AssetController.Debug, valueRect, item.ExtraText, Utils.ColourUtils.GetColour(Utils.ColourUtils.ColourType.PRIMARY_TEXT), Alignment.CENTRE, 0.75f);
            }

            // Falls back to the plain amount when the item has no custom text.
            DrawText(spriteBatch, AssetController.Debug, textRect, item.HasText ? item.Text : item.Amount.ToString(), Utils.ColourUtils.GetColour(Utils.ColourUtils.ColourType.PRIMARY_TEXT), Alignment.BOTTOM, 1.0f);
            DrawText(spriteBatch, AssetController.Debug, typeRect, "hints", Utils.ColourUtils.GetColour(Utils.ColourUtils.ColourType.PRIMARY_TEXT), Alignment.TOP, 0.8f);
            Utils.DrawingUtils.DrawScaledImage(spriteBatch, item.Texture, Utils.ColourUtils.GetColour(Utils.ColourUtils.ColourType.ACCENT), imageRect, 0);

            spriteBatch.Draw(AssetController.Button, buttonRect, Utils.ColourUtils.GetColour(Utils.ColourUtils.ColourType.ACCENT));

            // The price is empty until the billing lookup fills it in.
            DrawText(spriteBatch, AssetController.Debug, buttonRect, item.Price, Utils.ColourUtils.GetColour(Utils.ColourUtils.ColourType.ACCENT_TEXT), Alignment.CENTRE, 0.6f);
        }
    }
    /// <summary>
    /// Creates its StoreController on construction. Its HUD has back, title and settings views on
    /// top and the hint count at the bottom.
    /// </summary>
    class StoreScreen : ScreenBase {
        internal StoreScreen() {
            Controller = new StoreController();
        }

        internal override void InitialiseHud() {
            // Cleared first because every screen uses the same ScreenController.HudController.
            ScreenController.HudController.Clear();
            ScreenController.HudController.AddComponent(new HudBackView(Controller as IHudController, 1.0f, HudComponentView.PanelPosition.TOP));
            ScreenController.HudController.AddComponent(new HudTitleView("STORE", 3.0f, HudComponentView.PanelPosition.TOP));
            ScreenController.HudController.AddComponent(new HudSettingsView(1.0f, HudComponentView.PanelPosition.TOP));
            ScreenController.HudController.AddComponent(new HudHintCountView(1.0f, HudComponentView.PanelPosition.BOTTOM));
        }
    }
    /// <summary>
    /// Holds an optional sale banner followed by one view per item, in list order.
    /// </summary>
    class StoreViewContainer : ViewContainerBase {
        internal StoreViewContainer(IStoreController controller, List<StoreItem> items) {
            Padding = new Padding(0.05f);

            if (GameRoot.Instance.IsSaleOn) {
                // Added first with empty text. Update fills in the countdown each frame.
                Positionables.Add(new Popup.TextView("", Utils.ColourUtils.GetColour(Utils.ColourUtils.ColourType.BACKGROUND_ITEM), Utils.ColourUtils.GetColour(Utils.ColourUtils.ColourType.BACKGROUND), 0.5f, Alignment.BOTTOM));
            }
            foreach (var item in items) {
                Positionables.Add(new StoreItemView(controller, item));
            }
        }

        internal override void GeneratePortraitGraphics() {
            // The banner takes the top 10 percent only when it exists. Otherwise the items get the
            // full height.
            float saleRatio = saleView == null ? 0 : 0.1f;
            float normalRatio = 1.0f - saleRatio;

            int saleHeight = (int)(Bounds.Height * saleRatio);
            int normalHeight = (int)(Bounds.Height * normalRatio);

            var saleRect = new Rectangle(Bounds.Left, Bounds.Top, Bounds.Width, saleHeight);
            var normalRect = new Rectangle(Bounds.Left, saleRect.Bottom, Bounds.Width, normalHeight);

            saleView?.SetOriginalBounds(saleRect);

            // Items form a square grid of floor(sqrt(count)) columns, so four items make a 2x2
            // grid. Cells are square and sized from the shorter side, and the grid is centred in
            // the item area. A 600x900 area gives 300-pixel cells, with the grid starting 300 left
            // of and above its centre.
            var gridSize = (int)Math.Sqrt(itemViews.Count);
            var cellSize = Math.Min(normalRect.Width, normalRect.Height) / gridSize;
            var fullGridSize = cellSize * gridSize;
            for (var c = 0; c < itemViews.Count; c++) {
                var row = c / gridSize;
                var col = c % gridSize;
                itemViews[c].SetOriginalBounds(new Rectangle(normalRect.Center.X - fullGridSize / 2 + col * cellSize, normalRect.Center.Y - fullGridSize / 2 + row * cellSize, cellSize, cellSize));
            }
        }

        /// <summary>
        /// Both lookups filter Positionables on every access, so they reflect the current children.
        /// </summary>
        Popup.TextView saleView => Positionables.OfType<Popup.TextView>().FirstOrDefault();

        List<StoreItemView> itemViews => Positionables.OfType<StoreItemView>().ToList();

        public override void Update(GameTime gameTime) {
            base.Update(gameTime);

            if (saleView != null) {
                // Formats the remaining sale seconds as minutes and seconds, e.g. 754 becomes
                // 12:34.
                saleView.Text = $"sale ends in {TimeSpan.FromSeconds(GameRoot.Instance.Player.SecondsLeftInSale).ToString(@"mm\:ss")}";
            }
        }
    }
}

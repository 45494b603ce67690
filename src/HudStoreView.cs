/*
 * A HUD button for the store, drawn on the darkest fill. It can be made a feature, which makes the
 * container give it extra height. Touching it plays the menu sound and opens a new StoreScreen.
 * While a sale is on, a sale tag with a countdown is drawn over its top-right corner.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using WordSlide.Content;
using WordSlide.Screen;
using WordSlide.Store;
using WordSlide.Utils;
using static WordSlide.Utils.DrawingUtils;

namespace WordSlide
{
    namespace Hud
    {
        internal class HudStoreView : HudComponentView
        {

            public HudStoreView(float fill, PanelPosition panelPos, bool isFeature = false) : base(fill, panelPos)
            {
                // IsFeature makes HudViewContainer lay this view out at 1.2 times the panel
                // height.
                IsFeature = isFeature;
            }

            internal override void ViewTouched()
            {
                base.ViewTouched();

                ScreenController.AddScreen(new StoreScreen());
            }

            public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
            {
                base.Draw(gameTime, spriteBatch);

                int circleSize = (int)(Math.Min(Bounds.Width, Bounds.Height) * 0.5f);

                spriteBatch.Draw(AssetController.Pixel, Bounds, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_DARKEST));
                spriteBatch.Draw(AssetController.Store, new Rectangle(Bounds.Center.X - circleSize / 2, Bounds.Center.Y - circleSize / 2, circleSize, circleSize), ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT));

                if (GameRoot.Instance.IsSaleOn)
                {
                    int saleTagHeight = (int)(Bounds.Height * 0.25f);
                    int saleTagWidth = (int)(Bounds.Width / 2f);

                    int saleSeconds = GameRoot.Instance.Player.SecondsLeftInSale;

                    // Example with Bounds.Right 400, width 160 and height 80. The tag is 80x20,
                    // its left edge is 400 - 90 = 310, and its top is 10 above Bounds.Top. The tag
                    // therefore sits inset from the right edge and straddles the top edge.
                    Rectangle saleBounds = new Rectangle(Bounds.Right - saleTagWidth * 9 / 8, Bounds.Top - saleTagHeight / 2, saleTagWidth, saleTagHeight);

                    spriteBatch.Draw(AssetController.Pixel, saleBounds, ColourUtils.GetColour(ColourUtils.ColourType.ACCENT));
                    // Seconds left are shown as minutes and seconds, for example 125 as "sale
                    // (02:05)".
                    DrawText(spriteBatch, AssetController.Debug, saleBounds, String.Format("sale ({0})", TimeSpan.FromSeconds(saleSeconds).ToString(@"mm\:ss")), ColourUtils.GetColour(ColourUtils.ColourType.ACCENT_TEXT), Alignment.CENTRE, 0.8f);
                }
            }
        }
    }
}

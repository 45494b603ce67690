/*
 * A HUD button that draws a daily-hints icon, centred on a dark fill. Touching it plays the menu
 * sound through the base class and pushes a new DailyHintsScreen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using WordSlide.Content;
using WordSlide.DailyHints;
using WordSlide.Screen;
using WordSlide.Utils;
using static WordSlide.Utils.DrawingUtils;

namespace WordSlide
{
    namespace Hud
    {
        internal class HudDailyHintsView : HudComponentView
        {
            internal HudDailyHintsView(float fill, PanelPosition panelPos) : base(fill, panelPos)
            {

            }

            internal override void ViewTouched()
            {
                base.ViewTouched();

                // A new screen instance is created on every touch.
                ScreenController.AddScreen(new DailyHintsScreen());
            }

            public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
            {
                base.Draw(gameTime, spriteBatch);

                // The icon is a square half the shorter side of Bounds. For example, a 120x90 slot
                // gives a 45 pixel icon centred on Bounds.Center.
                int circleSize = (int)(Math.Min(Bounds.Width, Bounds.Height) * 0.5f);

                spriteBatch.Draw(AssetController.Pixel, Bounds, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_DARK));
                spriteBatch.Draw(AssetController.DailyHints, new Rectangle(Bounds.Center.X - circleSize / 2, Bounds.Center.Y - circleSize / 2, circleSize, circleSize), ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT));
            }
        }
    }
}

/*
 * A HUD button that draws a settings icon, centred on a dark fill. Touching it plays the menu
 * sound through the base class and opens a new SettingsScreen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using WordSlide.Content;
using WordSlide.Screen;
using WordSlide.Settings;
using WordSlide.Utils;

namespace WordSlide
{
    namespace Hud
    {
        internal class HudSettingsView : HudComponentView
        {
            public HudSettingsView(float fill, PanelPosition panelPos) : base(fill, panelPos)
            {

            }

            internal override void ViewTouched()
            {
                base.ViewTouched();

                ScreenController.AddScreen(new SettingsScreen());
            }

            public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
            {
                base.Draw(gameTime, spriteBatch);

                // The icon is a square half the shorter side. For example, 100x100 bounds give a
                // 50 pixel icon, placed from Center minus 25 on each axis.
                int circleSize = (int)(Math.Min(Bounds.Width, Bounds.Height) * 0.5f);

                spriteBatch.Draw(AssetController.Pixel, Bounds, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_DARK));
                spriteBatch.Draw(AssetController.Settings, new Rectangle(Bounds.Center.X - circleSize / 2, Bounds.Center.Y - circleSize / 2, circleSize, circleSize), ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT));
            }
        }
    }
}

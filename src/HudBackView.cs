/*
 * A HUD button that fills its bounds with a dark colour and draws a back icon centred inside. When
 * touched, the base class plays the menu sound first, and then the injected controller is asked to
 * go back.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using WordSlide.Content;
using WordSlide.Utils;

namespace WordSlide
{
    namespace Hud
    {
        internal class HudBackView : HudComponentView
        {
            readonly IHudController controller;

            public HudBackView(IHudController controller, float fill, PanelPosition panelPos) : base(fill, panelPos)
            {
                this.controller = controller;
            }

            internal override void ViewTouched()
            {
                base.ViewTouched();

                controller.GoBack();
            }

            public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
            {
                base.Draw(gameTime, spriteBatch);

                // The icon is a square half the size of the shorter side. For example, 200x80
                // bounds give a 40 pixel icon, offset by 20 from Bounds.Center on each axis.
                int circleSize = (int)(Math.Min(Bounds.Width, Bounds.Height) * 0.5f);

                spriteBatch.Draw(AssetController.Pixel, Bounds, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_DARK));
                spriteBatch.Draw(AssetController.Back, new Rectangle(Bounds.Center.X - circleSize / 2, Bounds.Center.Y - circleSize / 2, circleSize, circleSize), ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT));
            }
        }
    }
}

/*
 * A HUD panel showing the player's remaining hint count, with a hint icon in the left half and the
 * number in the right half. It has no touch action of its own beyond the base menu sound. It does
 * not call base.Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;
using WordSlide.Content;
using WordSlide.Utils;
using static WordSlide.Utils.DrawingUtils;

namespace WordSlide
{
    namespace Hud
    {
        internal class HudHintCountView : HudComponentView
        {
            /// <summary>
            /// Recomputed on every Draw, so it stays a default rectangle until the first draw.
            /// HudViewContainer exposes it as HintCountIconBounds.
            /// </summary>
            internal Rectangle IconBounds;

            public HudHintCountView(float fill, PanelPosition panelPos) : base(fill, panelPos)
            {
                
            }

            public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
            {
                spriteBatch.Draw(AssetController.Pixel, Bounds, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_DARK));

                // The bounds split into two equal halves. For example, width 300 gives a 150 wide
                // icon area and a 150 wide text area starting at IconBounds.Right.
                IconBounds = new Rectangle(Bounds.Left, Bounds.Top, Bounds.Width / 2, Bounds.Height);

                Rectangle textBounds = new Rectangle(IconBounds.Right, Bounds.Top, Bounds.Width / 2, Bounds.Height);

                int iconSize = (int)(Math.Min(IconBounds.Width, IconBounds.Height) * 0.5f);
                spriteBatch.Draw(AssetController.Hint, new Rectangle(IconBounds.Center.X - iconSize / 2, IconBounds.Center.Y - iconSize / 2, iconSize, iconSize), ColourUtils.GetColour(ColourUtils.ColourType.ACCENT));

                // The player's hint count is read fresh each frame, so changes show without any
                // notification.
                DrawText(spriteBatch, AssetController.Debug, textBounds, Convert.ToString(GameRoot.Instance.Player.Hints), ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT), Alignment.CENTRE, 0.5f);
            }
        }
    }
}

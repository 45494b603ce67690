/*
 * A HUD panel that shows a fixed caption, centred on the darkest fill. It has no touch action
 * beyond the base menu sound.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WordSlide.Content;
using WordSlide.Utils;
using static WordSlide.Utils.DrawingUtils;

namespace WordSlide
{
    namespace Hud
    {
        internal class HudTitleView : HudComponentView
        {
            readonly string text;

            public HudTitleView(string text, float fill, PanelPosition panelPos) : base(fill, panelPos)
            {
                this.text = text;
            }

            public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
            {
                base.Draw(gameTime, spriteBatch);

                spriteBatch.Draw(AssetController.Pixel, Bounds, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_DARKEST));
                // The text is centred across the whole Bounds at a 0.6 size ratio.
                DrawText(spriteBatch, AssetController.Debug, text, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT), Alignment.CENTRE, 0.6f);
            }
        }
    }
}

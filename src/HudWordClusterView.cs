/*
 * A HUD button that advertises another game with a text label on a dark fill. Touching it plays
 * the menu sound, hands off to the platform to open that game, and then logs the visit in
 * analytics tagged "HUD".
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WordSlide.Analytics;
using WordSlide.Content;
using WordSlide.Utils;
using static WordSlide.Utils.DrawingUtils;

namespace WordSlide
{
    namespace Hud
    {
        internal class HudWordClusterView : HudComponentView
        {
            public HudWordClusterView(float fill, PanelPosition panelPos) : base(fill, panelPos)
            {

            }

            internal override void ViewTouched()
            {
                base.ViewTouched();

                GameRoot.Instance.Platform.GoToWordCluster();
                // The source tag distinguishes this entry point from the level-over button, which
                // passes "LEVEL_OVER".
                AnalyticsController.WentToWordCluster("HUD");
            }

            public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
            {
                base.Draw(gameTime, spriteBatch);

                spriteBatch.Draw(AssetController.Pixel, Bounds, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_DARK));
                // The label is centred across the whole Bounds at a 0.6 size ratio.
                DrawText(spriteBatch, AssetController.Debug, "play word cluster!", ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT), Alignment.CENTRE, 0.6f);
            }
        }
    }
}

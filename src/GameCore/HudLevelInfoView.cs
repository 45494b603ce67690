/*
 * HUD panel that shows which level is being played. It draws a dark fill, then "tutorial" or
 * "level N" in the top 40%, then the level type with underscores shown as spaces in the bottom
 * 60%.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WordSlide.Content;
using WordSlide.Hud;
using WordSlide.Utils;
using static WordSlide.Utils.ColourUtils;
using static WordSlide.Utils.DrawingUtils;

namespace WordSlide.GameCore
{
    class HudLevelInfoView : HudComponentView
    {
        readonly Level level;
        readonly bool isTutorial;

        public HudLevelInfoView(Level level, bool isTutorial, float fill, PanelPosition panelPos) : base(fill, panelPos)
        {
            this.level = level;
            this.isTutorial = isTutorial;
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            base.Draw(gameTime, spriteBatch);
            // The two heights are truncated separately: a height of 101 gives 40 and 60, so the
            // last pixel row shows only the background fill.
            var levelHeight = (int)(0.4f * Bounds.Height);
            var typeHeight = (int)(0.6f * Bounds.Height);
            var levelBounds = new Rectangle(Bounds.Left, Bounds.Top, Bounds.Width, levelHeight);
            var typeBounds = new Rectangle(Bounds.Left, levelBounds.Bottom, Bounds.Width, typeHeight);
            spriteBatch.Draw(AssetController.Pixel, Bounds, GetColour(ColourType.PRIMARY_DARKEST));
            DrawText(spriteBatch, AssetController.Debug, levelBounds, isTutorial ? "tutorial" : $"level {level.Number}", GetColour(ColourType.PRIMARY_TEXT), Alignment.BOTTOM, 0.5f);
            DrawText(spriteBatch, AssetController.Debug, typeBounds, level.LevelType.Replace('_', ' '), GetColour(ColourType.PRIMARY_TEXT), Alignment.TOP, 0.8f);
        }
    }
}

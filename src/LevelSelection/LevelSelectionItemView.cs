/*
 * Draws one row of the level list and forwards a tap on it to the controller. Each draw splits the
 * row into three columns. The left column holds a miniature of the level's grid, the middle one
 * the level number, and the right one a status icon. Locked levels get an extra tint laid over the
 * whole row.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using WordSlide.Animation;
using WordSlide.Animation.Animations;
using WordSlide.Animation.Interpolators;
using WordSlide.Content;
using WordSlide.Utils;

namespace WordSlide.LevelSelection
{
    class LevelSelectionItemView : ViewBase
    {
        private readonly ILevelSelectionController controller;
        private readonly GameCore.Level level;

        internal LevelSelectionItemView(ILevelSelectionController controller, GameCore.Level level) : base()
        {
            this.Padding = new DrawingUtils.Padding(0.02f);

            this.controller = controller;
            this.level = level;
        }

        public override void AnimateIn()
        {
            base.AnimateIn();

            AnimationController.AddAnimation(new SlideInLeftAnimation(this, this.OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.SHORT));
        }

        /// <summary>
        /// The controller ignores taps on locked levels, so every row can forward its touch.
        /// </summary>
        internal override void ViewTouched()
        {
            base.ViewTouched();

            this.controller.LevelSelected(this.level);
        }

        private void DrawLevelRepresentation(SpriteBatch spriteBatch, Rectangle bounds)
        {
            // The bounds are passed by value, so shrinking them by 10% on each side changes only
            // this local copy.
            bounds.Inflate(-0.1f * bounds.Width, -0.1f * bounds.Height);

            GameCore.Grid grid = this.level.Grid;

            // Tiles stay square and take the size that fits both dimensions. For example, 80x60
            // bounds and a 5-wide, 3-high grid give min(16, 20) = 16. That makes an 80x48 grid,
            // centred in the bounds.
            int tileSize = Math.Min(bounds.Width / grid.Width, bounds.Height / grid.Height);
            int gridWidth = grid.Width * tileSize;
            int gridHeight = grid.Height * tileSize;

            foreach (GameCore.Tile tile in grid.Tiles)
            {
                // Each tile is offset from the grid's top-left corner, which is found by
                // subtracting half the grid size from the centre of the bounds.
                Rectangle dest = new Rectangle(bounds.Center.X - gridWidth / 2 + tile.Column * tileSize, bounds.Center.Y - gridHeight / 2 + tile.Row * tileSize, tileSize, tileSize);

                // Tiles on the solution path are drawn dark and all other tiles light.
                spriteBatch.Draw(AssetController.Tile, dest, tile.IsOnSolutionPath ? ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_DARKEST) : ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT));

                // Letters are revealed for every tile once the level is solved. Before that, only
                // locked tiles show their letter.
                if (this.level.HasBeenSolved || tile.IsLocked)
                    this.DrawText(spriteBatch, AssetController.Debug, dest, tile.SolvedLetter, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT), DrawingUtils.Alignment.CENTRE, 0.8f);
            }
        }

        private void DrawLevelInfo(SpriteBatch spriteBatch, Rectangle bounds)
        {
            bounds.Inflate(-0.1f * bounds.Width, -0.1f * bounds.Height);

            this.DrawText(spriteBatch, AssetController.Debug, bounds, "LEVEL " + Convert.ToString(this.level.Number), ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT), DrawingUtils.Alignment.LEFT, 0.4f);
        }

        private void DrawLevelStatus(SpriteBatch spriteBatch, Rectangle bounds)
        {
            // The icon size comes from the whole row's Bounds, not from the status column: it is
            // 35% of the row's shorter side, centred in the column.
            int size = (int)Math.Min(this.Bounds.Width * 0.35f, this.Bounds.Height * 0.35f);
            // A tick for a solved level takes priority. Otherwise an arrow marks an unlocked level
            // and a lock marks the rest.
            Texture2D image = this.level.HasBeenSolved ? AssetController.Tick : this.level.IsUnlocked ? AssetController.ArrowRight : AssetController.Lock;

            spriteBatch.Draw(image, new Rectangle(bounds.Center.X - size / 2, bounds.Center.Y - size / 2, size, size), ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT));
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The columns take 25%, 50% and 25% of the width. Each one starts at the right edge of
            // the column before it.
            int levelWidth = (int)(this.Bounds.Width * 0.25f);
            int infoWidth = (int)(this.Bounds.Width * 0.5f);
            int statusWidth = (int)(this.Bounds.Width * 0.25f);

            Rectangle levelBounds = new Rectangle(this.Bounds.Left, this.Bounds.Top, levelWidth, this.Bounds.Height);
            Rectangle infoBounds = new Rectangle(levelBounds.Right, this.Bounds.Top, infoWidth, this.Bounds.Height);
            Rectangle statusBounds = new Rectangle(infoBounds.Right, this.Bounds.Top, statusWidth, this.Bounds.Height);

            // The row background is drawn first, so the three columns are painted over it.
            spriteBatch.Draw(AssetController.Pixel, this.Bounds, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY));
            this.DrawLevelRepresentation(spriteBatch, levelBounds);
            this.DrawLevelInfo(spriteBatch, infoBounds);
            this.DrawLevelStatus(spriteBatch, statusBounds);

            // The locked tint is drawn last, so it covers the miniature, the text and the icon.
            if (!this.level.IsUnlocked)
                spriteBatch.Draw(AssetController.Pixel, this.Bounds, ColourUtils.GetColour(ColourUtils.ColourType.LOCKED));
        }
    }
}

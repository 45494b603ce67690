/*
 * Draws one home menu card for a group of levels and responds when it is touched. The upper 30%
 * shows a difficulty label and the grid size. The lower 70% shows an image, the level type, and
 * either a solved count or a tick, and a locked card gets an overlay. Unlock and completion state
 * are fixed when the card is built, and the container sets Scale on each update so every title
 * shares one size.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using WordSlide.Animation;
using WordSlide.Animation.Animations;
using WordSlide.Animation.Interpolators;
using WordSlide.Content;
using WordSlide.GameCore;
using WordSlide.Utils;

namespace WordSlide.Home
{
    class HomeItemView : ViewBase
    {
        internal List<Level> Levels;
        internal float Scale = 1f;

        private readonly IHomeController controller;
        private readonly bool isUnlocked;
        private readonly bool isComplete;

        /// <summary>
        /// Keys are the quarter steps that DrawLevelInfo rounds the blank ratio to; a ratio that
        /// rounds outside 0 to 1 has no entry, and the lookup throws.
        /// </summary>
        private Dictionary<float, string> difficultyMap = new Dictionary<float, string>()
        {
            { 0f, "VERY EASY" },
            { 0.25f, "EASY" },
            { 0.5f, "NORMAL" },
            { 0.75f, "HARD" },
            { 1f, "VERY HARD" },
        };

        internal HomeItemView(IHomeController controller, List<Level> levels)
        {
            Padding = new DrawingUtils.Padding(0.02f);

            this.controller = controller;
            Levels = levels;
            // Only the first level decides whether the card can be opened; after the container's
            // sorting, this is the level with the fewest red herrings.
            isUnlocked = levels[0].IsUnlocked;
            // TrueForAll returns true on an empty list, so an empty group would count as complete.
            isComplete = levels.TrueForAll(level => level.HasBeenSolved);
        }

        public override void AnimateIn()
        {
            base.AnimateIn();
            AnimationController.AddAnimation(new SlideInLeftAnimation(this, OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.SHORT));
        }

        internal override void ViewTouched()
        {
            base.ViewTouched();
            if (isUnlocked)
            {
                controller.HomeItemSelected(Levels);
            }
        }

        private void DrawLevelInfo(SpriteBatch spriteBatch, Rectangle bounds)
        {
            spriteBatch.Draw(AssetController.Pixel, bounds, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_DARKEST));

            int newWidth = (int)(bounds.Width * 0.85f);
            // Narrows the area to a centred 85% of the width: 200 px becomes 170 px, shifted right
            // by 15.
            bounds.X = bounds.Left + (bounds.Width - newWidth) / 2;
            bounds.Width = newWidth;

            // Rounds to the nearest quarter: 0.4 gives 1.6, which rounds to 2 and then to 0.5, or
            // NORMAL. Math.Round sends halves to the even number, so 0.375 also goes to 0.5.
            float blankRatio = (float)Math.Round(Levels[0].Grid.EmptyFilled * 4f, 0) / 4;
            DrawText(spriteBatch, AssetController.Debug, bounds, difficultyMap[blankRatio], ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT), DrawingUtils.Alignment.LEFT, 0.3f);
            DrawText(spriteBatch, AssetController.Debug, bounds, $"{Levels[0].Grid.Width}x{Levels[0].Grid.Height}", ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT), DrawingUtils.Alignment.RIGHT, 0.3f);
        }

        private void DrawMainArea(SpriteBatch spriteBatch, Rectangle bounds)
        {
            SpriteFont font = AssetController.Debug;
            DrawingUtils.Alignment titleAlignment = DrawingUtils.Alignment.CENTRE;

            spriteBatch.Draw(AssetController.Pixel, bounds, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY));

            // The columns take 20%, 60% and 20% of the width, so 300 px gives 60, 180 and 60.
            Rectangle imageRectangle = new Rectangle(bounds.Left, bounds.Top, (int)(bounds.Width * 0.2f), bounds.Height);
            Rectangle titleRectangle = new Rectangle(imageRectangle.Right, bounds.Top, (int)(bounds.Width * 0.6f), bounds.Height);
            Rectangle progressRectangle = new Rectangle(titleRectangle.Right, bounds.Top, (int)(bounds.Width * 0.2f), bounds.Height);

            // Shrinks the image area by 20% of its size on every side, so a 60 px column leaves a
            // 36 px box.
            imageRectangle.Inflate(-0.2f * imageRectangle.Width, -0.2f * imageRectangle.Height);

            Vector2 titleOrigin = DrawingUtils.GetTextOrigin(font, Levels[0].LevelType, titleRectangle, titleAlignment, Scale);
            spriteBatch.DrawString(font, Levels[0].LevelType, titleOrigin, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT), 0, Vector2.Zero, Scale, SpriteEffects.None, 0);

            Texture2D levelTypeImage = AssetController.GetCategoryImage(Levels[0].LevelType);
            if (levelTypeImage != null)
            {
                DrawingUtils.DrawScaledImage(spriteBatch, levelTypeImage, Color.White, imageRectangle);
            }

            // The tick is 30% of the shorter side and is centred in the right column.
            int checkmarkSize = (int)(Math.Min(bounds.Width, bounds.Height) * 0.3f);
            int numberCompleted = Levels.Count(level => level.HasBeenSolved);
            if (isComplete)
            {
                spriteBatch.Draw(AssetController.Tick, new Rectangle(progressRectangle.Center.X - checkmarkSize / 2, progressRectangle.Center.Y - checkmarkSize / 2, checkmarkSize, checkmarkSize), ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT));
            }
            else
            {
                // Shows solved out of total, for example 3/5.
                string progressText = $"{numberCompleted}/{Levels.Count()}";
                Vector2 progressOrigin = DrawingUtils.GetTextOrigin(font, progressText, progressRectangle, DrawingUtils.Alignment.CENTRE, Scale);
                spriteBatch.DrawString(font, progressText, progressOrigin, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT), 0, Vector2.Zero, Scale, SpriteEffects.None, 0);
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Splits the height 30/70: a 100 px card gives a 30 px info strip above a 70 px main
            // area.
            int titleHeight = (int)(Bounds.Height * 0.7f);

            Rectangle levelInfoBounds = new Rectangle(Bounds.Left, Bounds.Top, Bounds.Width, Bounds.Height - titleHeight);
            Rectangle levelTitleBounds = new Rectangle(Bounds.Left, levelInfoBounds.Bottom, Bounds.Width, titleHeight);

            DrawLevelInfo(spriteBatch, levelInfoBounds);
            DrawMainArea(spriteBatch, levelTitleBounds);

            // The overlay is drawn last so that it tints both parts.
            if (!isUnlocked)
            {
                spriteBatch.Draw(AssetController.Pixel, Bounds, ColourUtils.GetColour(ColourUtils.ColourType.LOCKED));
            }
        }
    }
}

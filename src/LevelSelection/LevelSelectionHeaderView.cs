/*
 * Draws the header at the top of the level list: a dark backing, the category image in the upper
 * part and the category name beneath it. It slides in from the left. The image is looked up once
 * in the constructor, while the layout is recomputed on every draw from the current bounds.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using WordSlide.Animation;
using WordSlide.Animation.Animations;
using WordSlide.Animation.Interpolators;
using WordSlide.Content;
using WordSlide.Utils;

namespace WordSlide.LevelSelection
{
    class LevelSelectionHeaderView : ViewBase
    {
        private readonly Texture2D image;
        private readonly string category;

        internal LevelSelectionHeaderView(string category) : base()
        {
            this.Padding = new DrawingUtils.Padding(0, 0.02f, 0.02f, 0.02f);
            this.image = AssetController.GetCategoryImage(category);
            this.category = category;
        }

        public override void AnimateIn()
        {
            base.AnimateIn();

            AnimationController.AddAnimation(new SlideInLeftAnimation(this, this.OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.SHORT));
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The flat backing covers the full bounds before the image and text are drawn over it.
            spriteBatch.Draw(AssetController.Pixel, this.Bounds, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_DARKEST));

            // The height is split 60/40 between image and text. The constant 0.39999998f is 1 -
            // 0.6 in float. Both results are truncated, so a 100-high header gets 60 for the image
            // and 39 for the text.
            int imageHeight = (int)(this.Bounds.Height * 0.6f);
            int textHeight = (int)(this.Bounds.Height * 0.39999998f);

            Rectangle imageBounds = new Rectangle(this.Bounds.Left, this.Bounds.Top, this.Bounds.Width, imageHeight);
            // The text band begins where the image band ends.
            Rectangle textBounds = new Rectangle(this.Bounds.Left, imageBounds.Bottom, this.Bounds.Width, textHeight);

            // Negative inflation shrinks the image area by 20% of its size on each side. For
            // example, 200x60 becomes 120x36, still centred in its band.
            imageBounds.Inflate(-0.2f * imageBounds.Width, -0.2f * imageBounds.Height);

            DrawingUtils.DrawScaledImage(spriteBatch, this.image, Color.White, imageBounds, 0f);
            this.DrawText(spriteBatch, AssetController.Debug, textBounds, this.category, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT), DrawingUtils.Alignment.CENTRE, 0.6f);
        }
    }
}

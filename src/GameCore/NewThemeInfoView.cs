/*
 * View announcing a new theme. It slides in from the right and out to the right with a
 * decelerating, medium-length animation. It draws the caption "new theme" over the upper half of
 * its current bounds and the theme name over the lower half.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WordSlide.Animation;
using WordSlide.Animation.Animations;
using WordSlide.Animation.Interpolators;
using WordSlide.Content;
using WordSlide.Utils;

using static WordSlide.Animation.Animations.AnimationBase;
using static WordSlide.Utils.ColourUtils;
using static WordSlide.Utils.DrawingUtils;

namespace WordSlide.GameCore
{
    class NewThemeInfoView : ViewBase
    {
        readonly string themeName;

        internal NewThemeInfoView(string themeName)
        {
            this.themeName = themeName;
        }

        public override void AnimateIn()
        {
            base.AnimateIn();
            // Slides toward OriginalBounds, the resting place the container's layout assigns.
            AnimationController.AddAnimation(new SlideInRightAnimation(this, OriginalBounds, new DecelerateInterpolator(), DurationType.MEDIUM));
        }

        public override void AnimateOut()
        {
            base.AnimateOut();
            AnimationController.AddAnimation(new SlideOutRightAnimation(this, new DecelerateInterpolator(), DurationType.MEDIUM));
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Uses Bounds rather than OriginalBounds so the text moves with the slide. An odd
            // height leaves the bottom pixel row outside both halves.
            var captionBounds = new Rectangle(Bounds.Left, Bounds.Top, Bounds.Width, Bounds.Height / 2);
            var themeBounds = new Rectangle(Bounds.Left, captionBounds.Bottom, Bounds.Width, Bounds.Height / 2);
            DrawText(spriteBatch, AssetController.Debug, captionBounds, "new theme", GetColour(ColourType.PRIMARY_TEXT), Alignment.BOTTOM, 0.25f);
            DrawText(spriteBatch, AssetController.Debug, themeBounds, themeName, GetColour(ColourType.PRIMARY_TEXT), Alignment.TOP, 0.9f);
        }
    }
}

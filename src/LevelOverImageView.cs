/*
 * A level-over view that shows the image for the finished level's category. It is scaled into its
 * padded bounds and slides in from the right alongside the other level-over views.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WordSlide.Animation;
using WordSlide.Animation.Animations;
using WordSlide.Animation.Interpolators;
using WordSlide.Content;
using WordSlide.GameCore;
using WordSlide.Utils;

namespace WordSlide
{
    namespace LevelOver
    {
        internal class LevelOverImageView : ViewBase
        {
            Texture2D texture;

            internal LevelOverImageView(Level level)
            {
                // A padding ratio of 0.1 shrinks the image area inside the slot the container
                // assigns.
                Padding = new DrawingUtils.Padding(0.1f);

                // The texture is chosen once, from level.LevelType, when the view is built.
                texture = AssetController.GetCategoryImage(level.LevelType);
            }

            public override void AnimateIn()
            {
                base.AnimateIn();

                AnimationController.AddAnimation(new SlideInRightAnimation(this, OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.MEDIUM, null));
            }

            public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
            {
                DrawScaledImage(spriteBatch, texture, Color.White);
            }
        }
    }
}

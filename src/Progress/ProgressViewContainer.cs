/*
 * Frames the progress bar: it holds one ProgressView and places it in the middle of its bounds. It
 * paints an accent border with a primary-coloured inside, draws the view on top, and slides in
 * from above when animated.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;
using WordSlide.Utils;
using WordSlide.Animation;
using WordSlide.Animation.Animations;
using WordSlide.Animation.Interpolators;
using WordSlide.Content;

namespace WordSlide.Progress
{
    class ProgressViewContainer : ViewContainerBase
    {
        private ProgressView progressView => Positionables.OfType<ProgressView>().First();

        internal Vector2 StartProgressPoint => progressView.StartPoint;
        internal Vector2 EndProgressPoint => progressView.EndPoint;

        internal ProgressViewContainer(IProgressController controller)
        {
            Positionables.Add(new ProgressView(controller));
        }

        internal void UpdateProgress()
        {
            progressView.UpdateDesiredWidth();
        }

        public override void AnimateIn()
        {
            base.AnimateIn();
            AnimationController.AddAnimation(new SlideInDownAnimation(this, OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.SHORT));
        }

        internal override void GeneratePortraitGraphics()
        {
            // The bar takes the central 75% of the width.
            int backgroundWidth = (int)(Bounds.Width * 0.75);
            // A 1000 px width gives a 750 px bar starting 375 px left of the centre.
            Rectangle background = new Rectangle(Bounds.Center.X - backgroundWidth / 2, Bounds.Top, backgroundWidth, Bounds.Height);

            progressView.SetOriginalBounds(background);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The whole area is filled with the accent colour first; the inset fill on top leaves
            // only the border showing.
            spriteBatch.Draw(AssetController.Pixel, RealBounds, ColourUtils.GetColour(ColourUtils.ColourType.ACCENT));

            // The border is 7.5% of the shorter side: 1000 by 100 gives 7 px after truncation.
            int border = (int)(Math.Min(0.075f * Bounds.Width, 0.075f * Bounds.Height));
            Rectangle inner = new Rectangle(Bounds.Left + border,
                                            Bounds.Top + border,
                                            Bounds.Width - border * 2,
                                            Bounds.Height - border * 2);
            spriteBatch.Draw(AssetController.Pixel, inner, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY));

            // The children are drawn last so the bar sits over the background.
            base.Draw(gameTime, spriteBatch);
        }
    }
}

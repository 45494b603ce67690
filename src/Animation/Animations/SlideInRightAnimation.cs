/*
 * Entry animation that slides a positionable in from the right screen edge, taken from GameRoot's
 * ScreenSize, to its final bounds, with no delay.
 */
using Microsoft.Xna.Framework;
using WordSlide.Animation.Interpolators;

namespace WordSlide.Animation.Animations
{
    class SlideInRightAnimation : AnimationBase
    {
        public SlideInRightAnimation(IPositionable positionable, Rectangle finalBounds, IInterpolator interpolator, DurationType duration, System.Action finished = null)
        {
            Positionable = positionable;
            FinalBounds = finalBounds;
            Interpolator = interpolator;
            Duration = duration;
            AnimationFinished = finished;
            IsEntryAnim = true;
        }

        protected override void NextFrame(float progress)
        {
            // The left edge starts at the screen width; a 720 px screen and final X 40 give a
            // travel of 680, ending at 40.
            int cameFrom = (int)GameRoot.Instance.ScreenSize.X;
            int maxTravel = System.Math.Abs(cameFrom - FinalBounds.X);

            Positionable.Bounds = new Rectangle(cameFrom - (int)(maxTravel * progress), FinalBounds.Top, FinalBounds.Width, FinalBounds.Height);
        }
    }
}

/*
 * Entry animation that raises a positionable from the bottom screen edge into its final bounds
 * after an optional delay, with no finished callback.
 */
using Microsoft.Xna.Framework;
using WordSlide.Animation.Interpolators;

namespace WordSlide.Animation.Animations
{
    class SlideInUpAnimation : AnimationBase
    {
        internal SlideInUpAnimation(IPositionable positionable, Rectangle finalBounds, IInterpolator interpolator, DurationType duration, float delay = 0f) 
        {
            Positionable = positionable;
            FinalBounds = finalBounds;
            Interpolator = interpolator;
            Duration = duration;
            Delay = delay;
            IsEntryAnim = true;
        }

        protected override void NextFrame(float progress)
        {
            // The top edge starts at the screen height; a 1280 px screen and final Y 300 give a
            // travel of 980, ending at 300.
            int cameFrom = (int)GameRoot.Instance.ScreenSize.Y;
            int maxTravel = System.Math.Abs(cameFrom - FinalBounds.Y);

            Positionable.Bounds = new Rectangle(FinalBounds.Left, cameFrom - (int)(maxTravel * progress), FinalBounds.Width, FinalBounds.Height);
        }
    }
}

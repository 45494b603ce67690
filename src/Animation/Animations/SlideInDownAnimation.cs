/*
 * Entry animation that drops a positionable from just above the screen into its final bounds; the
 * target starts hidden and is shown once the optional delay runs out.
 */
using Microsoft.Xna.Framework;
using WordSlide.Animation.Interpolators;

namespace WordSlide.Animation.Animations
{
    class SlideInDownAnimation : AnimationBase
    {
        public SlideInDownAnimation(IPositionable view, Rectangle finalBounds, IInterpolator interpolator, DurationType duration, float delay = 0f) : this(view, finalBounds, interpolator, duration, null, delay)
        {
        }

        public SlideInDownAnimation(IPositionable positionable, Rectangle finalBounds, IInterpolator interpolator, DurationType duration, System.Action callback, float delay = 0)
        {
            Positionable = positionable;
            FinalBounds = finalBounds;
            Interpolator = interpolator;
            Duration = duration;
            AnimationFinished = callback;
            Delay = delay;
            IsEntryAnim = true;
        }

        protected override void NextFrame(float progress)
        {
            // The bottom edge starts at y = 0; height 80 and final Y 200 give a start of -80 and a
            // travel of 280, ending at 200.
            int cameFrom = -FinalBounds.Height;
            int maxTravel = System.Math.Abs(cameFrom) + FinalBounds.Y;

            Positionable.Bounds = new Rectangle(FinalBounds.Left, cameFrom + (int)(maxTravel * progress), FinalBounds.Width, FinalBounds.Height);
        }

        
    }
}

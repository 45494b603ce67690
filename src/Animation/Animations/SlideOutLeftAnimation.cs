/*
 * Slides a positionable left from its left edge at construction time until it sits one width past
 * the left screen edge, with an optional delay and completion callback.
 */
using Microsoft.Xna.Framework;
using WordSlide.Animation.Interpolators;

namespace WordSlide.Animation.Animations
{
    class SlideOutLeftAnimation : AnimationBase
    {
        int initialX;

        public SlideOutLeftAnimation(IPositionable positionable, IInterpolator interpolator, DurationType duration, float delay = 0f)
            : this(positionable, interpolator, duration, delay, null)
        {
        }


        public SlideOutLeftAnimation(IPositionable positionable, IInterpolator interpolator, DurationType duration, float delay, System.Action animationFinished)
        {
            // The start X is captured here, so any move made between construction and the first
            // frame is overwritten.
            initialX = positionable.Bounds.Left;
            Positionable = positionable;
            Interpolator = interpolator;
            Duration = duration;
            Delay = delay;
            AnimationFinished = animationFinished;
        }

        protected override void NextFrame(float progress)
        {
           
            // Travel uses the width on each frame; X 40 with width 100 gives 140, ending at x =
            // -100.
            int maxTravel = System.Math.Abs((-Positionable.Bounds.Width) - initialX);

            Positionable.Bounds = new Rectangle(initialX - (int)(maxTravel * progress), Positionable.RealBounds.Top, Positionable.RealBounds.Width, Positionable.RealBounds.Height);
        }
    }
}

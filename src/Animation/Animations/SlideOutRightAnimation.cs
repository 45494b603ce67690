/*
 * Slides a positionable right from its left edge at construction time until that edge reaches the
 * screen width, with an optional delay and completion callback.
 */
using Microsoft.Xna.Framework;
using WordSlide.Animation.Interpolators;

namespace WordSlide.Animation.Animations
{
    class SlideOutRightAnimation : AnimationBase
    {
       
        int initialX;

        public SlideOutRightAnimation(IPositionable positionable, IInterpolator interpolator, DurationType duration, float delay = 0f)
            : this(positionable, interpolator, duration, delay, null)
        {
        }


        public SlideOutRightAnimation(IPositionable positionable, IInterpolator interpolator, DurationType duration, float delay, System.Action animationFinished)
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
            // X 40 on a 720 px screen gives a travel of 680, ending at x = 720, just off screen.
            int maxTravel = System.Math.Abs(initialX - (int)GameRoot.Instance.ScreenSize.X);

            Positionable.Bounds = new Rectangle(initialX + (int)(maxTravel * progress), Positionable.RealBounds.Top, Positionable.RealBounds.Width, Positionable.RealBounds.Height);
        }
    }
}

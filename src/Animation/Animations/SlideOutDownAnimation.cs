/*
 * Moves a positionable down from its top at construction time until that top reaches the bottom
 * screen edge; unlike the entry animations it does not hide the target first.
 */
using Microsoft.Xna.Framework;
using WordSlide.Animation.Interpolators;

namespace WordSlide.Animation.Animations
{
    class SlideOutDownAnimation : AnimationBase
    {

        int initialY;

        internal SlideOutDownAnimation(IPositionable positionable, IInterpolator interpolator, DurationType duration, int delay = 0)
        {
            initialY = positionable.Bounds.Top;
            Positionable = positionable;
            Interpolator = interpolator;
            Duration = duration;
            Delay = delay;
        }

        protected override void NextFrame(float progress)
        {
            // Screen height is read each frame; a top of 300 on a 1280 px screen moves 980 px.
            int maxTravel = System.Math.Abs((int)GameRoot.Instance.ScreenSize.Y - initialY);

            Positionable.Bounds = new Rectangle(Positionable.RealBounds.Left, initialY + (int)(maxTravel * progress), Positionable.RealBounds.Width, Positionable.RealBounds.Height);
        }
    }
}

/*
 * Flips a positionable horizontally about its own centre. Progress is mapped from -1 to 1, and the
 * drawn width is the final width times its absolute value, so the target narrows to zero halfway
 * through and widens back while its top and height stay fixed.
 */
using Microsoft.Xna.Framework;
using WordSlide.Animation.Interpolators;

namespace WordSlide.Animation.Animations
{
    class FlipAnimation : AnimationBase
    {

        internal FlipAnimation(IPositionable positionable, IInterpolator interpolator, DurationType duration, System.Action finished = null)
        {
            Positionable = positionable;
            FinalBounds = positionable.Bounds;
            Interpolator = interpolator;
            Duration = duration;
            AnimationFinished = finished;

        }

        internal FlipAnimation(IPositionable positionable, IInterpolator interpolator, DurationType duration, int delay, System.Action finished = null) : this(positionable, interpolator, duration, finished)
        {
            Delay = delay;
        }

        protected override void NextFrame(float progress)
        {
            var from = -1;
            var to = 1;

            // For example, progress 0.25 gives -0.5, so a target 200 px wide is drawn 100 px wide,
            // still centred.
            var result = from + progress * (to - from);

            var width = (int)(FinalBounds.Width * System.Math.Abs(result));

            Positionable.Bounds = new Rectangle(FinalBounds.Center.X - width / 2, FinalBounds.Top, width, FinalBounds.Height);
        }
    }
}

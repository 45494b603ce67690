/*
 * Moves a positionable in a straight line, taking its centre from where it was when the animation
 * was built to the destination point and keeping its current size, with no delay and no finished
 * callback.
 */
using Microsoft.Xna.Framework;
using WordSlide.Animation.Interpolators;

namespace WordSlide.Animation.Animations
{
    class MoveToAnimation : AnimationBase
    {
        private readonly Vector2 initialCentre;
        private readonly Vector2 destination;

        private float initialDistance;

        internal MoveToAnimation(IPositionable positionable, Vector2 destination, IInterpolator interpolator, DurationType duration)
        {
            Positionable = positionable;
            this.destination = destination;
            this.initialCentre = positionable.RealBounds.Center.ToVector2();
            this.initialDistance = Vector2.Distance(initialCentre, destination);
            Interpolator = interpolator;
            Duration = duration;
        }

        protected override void NextFrame(float progress)
        {
            Vector2 result;

            // At progress 1 or more the centre is set exactly to the destination instead of being
            // interpolated.
            if (progress >= 1.0f)
            {
                result = destination;
            }
            else
            {
                result = new Vector2(
                    this.initialCentre.X + (this.destination.X - this.initialCentre.X) * progress,
                    this.initialCentre.Y + (this.destination.Y - this.initialCentre.Y) * progress);
            }

            // Size is read from RealBounds on every frame, and the top-left is the centre minus
            // half of it; for example, centre (100, 50) with size 40x20 gives (80, 40).
            Positionable.Bounds = new Rectangle((int)(result.X - Positionable.RealBounds.Width / 2), (int)(result.Y - Positionable.RealBounds.Height / 2), Positionable.RealBounds.Width, Positionable.RealBounds.Height);
        }
    }
}

/*
 * Base for time-driven animations on an IPositionable. Update first counts Delay down in
 * milliseconds, then shows the target, adds the elapsed time to CurrentTime, clamps the linear
 * fraction at 1, shapes it through the Interpolator and passes the result to the subclass's
 * NextFrame. The animation counts as finished once CurrentTime reaches the Duration value.
 */
using Microsoft.Xna.Framework;
using WordSlide.Animation.Interpolators;

namespace WordSlide.Animation.Animations
{
    abstract class AnimationBase
    {
        /// <summary>
        /// Values are durations in milliseconds and are cast to int wherever they are used.
        /// </summary>
        internal enum DurationType
        {
            SHORTEST = 5,
            VERY_SHORT = 100,
            SHORT = 350,
            MEDIUM = 500,
            LONG = 500
        }

        internal System.Action AnimationFinished = null;

        internal DurationType Duration;
        internal float CurrentTime = 0f;
        internal float Delay = 0f;

        internal IPositionable Positionable;
        internal IInterpolator Interpolator;

        internal Rectangle FinalBounds;

        private bool isEntryAnim = false;
        protected abstract void NextFrame(float progress);

        /// <summary>
        /// Setting this to true hides the target at once, so an entry animation stays invisible
        /// through its delay until Update shows it; Positionable must already be assigned.
        /// </summary>
        protected bool IsEntryAnim
        {
            get
            {
                return isEntryAnim;
            }
            set
            {
                isEntryAnim = value;

                if (isEntryAnim)
                {
                    Positionable.IsVisible = false;
                }
            }
        }

        internal bool IsFinished => CurrentTime >= (int)Duration;

        /// <summary>
        /// Forces completion; the next Update still runs NextFrame once with progress 1, and then
        /// the controller removes the animation.
        /// </summary>
        internal void Finish()
        {
            Delay = 0;
            CurrentTime = (int)Duration;
        }

        internal void Update(GameTime gameTime)
        {
            // Leftover time is not carried over: a Delay of 10 with 16 ms elapsed becomes -6, and
            // the frame returns without advancing CurrentTime.
            if (Delay > 0)
            {
                Delay -= (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                return;
            }
            else
            {
                Positionable.IsVisible = true;
            }
         
            CurrentTime += (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            var progress = Interpolator.GetProgress(System.Math.Min(1, CurrentTime / (int)Duration));

            NextFrame(progress);
        }
    }
}

/*
 * Ease-in curve: it squares the clamped progress and multiplies by a factor, 1.5 by default,
 * capped at 1, so the animation completes at about 0.82 of its duration.
 */
using System;

namespace WordSlide.Animation.Interpolators
{
    class AccelerateInterpolator : IInterpolator
    {
        private const float DEFAULT_FACTOR = 1.5f;

        private float factor = DEFAULT_FACTOR;

        internal AccelerateInterpolator() { }

        internal AccelerateInterpolator(float factor) { this.factor = factor;  }

        public float GetProgress(float linearProgress)
        {
            float progress = Math.Min(1, linearProgress);

            return Math.Min(1, (float)Math.Pow(progress, 2) * factor);
        }
    }
}

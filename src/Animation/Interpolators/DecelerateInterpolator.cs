/*
 * Ease-out curve 1 - (1 - p)^2, which starts fast and slows down; for example, 0.5 maps to 0.75.
 */
using System;

namespace WordSlide.Animation.Interpolators
{
    class DecelerateInterpolator : IInterpolator
    {
        private const float FACTOR = 1f;

        public float GetProgress(float linearProgress)
        {
            return 1.0f - (float)Math.Pow(1.0f - linearProgress, 2);
                                 
        }
    }
}

/*
 * Maps linear progress to eased progress for animation frames.
 */
namespace WordSlide.Animation.Interpolators
{
    interface IInterpolator
    {
        float GetProgress(float linearProgress); 
    }
}

/*
 * Recomputes progress and returns it as a float value.
 */
namespace WordSlide.Progress
{
    interface IProgressController
    {
        void UpdateProgress();

        float GetProgress();
    }
}

/*
 * Supplies the tutorial's explanation and action texts and moves to the next step.
 */
namespace WordSlide.Tutorial
{
    interface ITutorialController
    {
        string GetExplanationText();
        string GetActionText();
        bool GetActionVisibility();
        void MoveNext();
    }
}

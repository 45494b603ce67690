/*
 * Callbacks a daily hints view uses to report presses and selected items.
 */
namespace WordSlide.DailyHints
{
    interface IDailyHintsController
    {
        void ActionViewPressed();
        void ItemSelected(DailyHintsItemView view);
    }
}

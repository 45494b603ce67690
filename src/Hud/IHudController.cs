/*
 * Lets the heads-up display ask its owner to go back.
 */
namespace WordSlide.Hud
{
    interface IHudController
    {
        void GoBack();
    }
}

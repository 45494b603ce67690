/*
 * Receives the SettingsItem chosen on the settings screen.
 */
namespace WordSlide.Settings
{
    interface ISettingsController
    {
        void ItemSelected(SettingsItem item);
    }
}

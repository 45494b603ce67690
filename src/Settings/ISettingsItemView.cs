/*
 * A positionable settings entry holding its item and the controller it notifies.
 */
namespace WordSlide.Settings
{
    interface ISettingsItemView : IPositionable
    {
        ISettingsController Controller { get; set; }

        SettingsItem Item { get; set; }
    }
}

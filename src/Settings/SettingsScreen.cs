/*
 * Shows the settings: the constructor installs a SettingsController, and InitialiseHud clears the
 * hud, then adds a back view bound to that controller and a title on top, and the hint count
 * below.
 */
using WordSlide.Hud;
using WordSlide.Screen;

namespace WordSlide.Settings
{
    class SettingsScreen : ScreenBase
    {
        internal SettingsScreen()
        {
            Controller = new SettingsController();
        }

        internal override void InitialiseHud()
        {
            ScreenController.HudController.Clear();
            ScreenController.HudController.AddComponent(new HudBackView(Controller as IHudController, 1f, HudComponentView.PanelPosition.TOP));
            ScreenController.HudController.AddComponent(new HudTitleView("settings", 3f, HudComponentView.PanelPosition.TOP));
            ScreenController.HudController.AddComponent(new HudHintCountView(1f, HudComponentView.PanelPosition.BOTTOM));
        }
    }
}

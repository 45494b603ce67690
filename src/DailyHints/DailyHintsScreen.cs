/*
 * Sets up the daily reward screen, creating its controller on construction and filling the HUD
 * with a title, a settings button and a hint count.
 */
using WordSlide.Hud;
using WordSlide.Screen;

namespace WordSlide.DailyHints
{
	internal class DailyHintsScreen : ScreenBase
	{
		internal DailyHintsScreen()
		{
			Controller = new DailyHintsController();
		}

		internal override void InitialiseHud()
		{
			// Clears first so that components already in the HUD are not kept alongside these
			// three.
			ScreenController.HudController.Clear();
			ScreenController.HudController.AddComponent(new HudTitleView("grab your daily reward", 3f, HudComponentView.PanelPosition.TOP));
			ScreenController.HudController.AddComponent(new HudSettingsView(1f, HudComponentView.PanelPosition.TOP));
			ScreenController.HudController.AddComponent(new HudHintCountView(1f, HudComponentView.PanelPosition.BOTTOM));
		}
	}
}

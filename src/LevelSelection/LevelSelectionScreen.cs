/*
 * Sets up the level-selection screen with a controller for one level type and grid size. It also
 * fills the HUD with a top bar (back, title and settings) and a bottom bar (hint count and store).
 * One of two further bottom components is picked at random each time the HUD is initialised.
 */
using WordSlide.Hud;
using WordSlide.Screen;
using WordSlide.Utils;

namespace WordSlide.LevelSelection
{
    class LevelSelectionScreen : ScreenBase
    {
        private readonly string levelType;

        internal LevelSelectionScreen(string levelType, int rows, int columns) : base()
        {
            this.levelType = levelType;
            this.Controller = new LevelSelectionController(levelType, rows, columns);
        }

        internal override void InitialiseHud()
        {
            // The shared HUD is cleared first, so components from the previous screen do not
            // remain.
            ScreenController.HudController.Clear();

            // The controller is cast to IHudController, which LevelSelectionController implements,
            // so the back button can reach its GoBack.
            ScreenController.HudController.AddComponent(new HudBackView(this.Controller as IHudController, 1, HudComponentView.PanelPosition.TOP));
            ScreenController.HudController.AddComponent(new HudTitleView("level selection", 3, HudComponentView.PanelPosition.TOP));
            ScreenController.HudController.AddComponent(new HudSettingsView(1, HudComponentView.PanelPosition.TOP));

            ScreenController.HudController.AddComponent(new HudHintCountView(1, HudComponentView.PanelPosition.BOTTOM));
            ScreenController.HudController.AddComponent(new HudStoreView(1, HudComponentView.PanelPosition.BOTTOM, true));

            // The coin toss runs every time the HUD is rebuilt, so which of the two components
            // shows can differ between visits.
            if (RandomUtils.CoinToss())
            {
                ScreenController.HudController.AddComponent(new HudGridditionView(1, HudComponentView.PanelPosition.BOTTOM));
            } else
            {
                ScreenController.HudController.AddComponent(new HudWordClusterView(1, HudComponentView.PanelPosition.BOTTOM));
            }
        }
    }
}

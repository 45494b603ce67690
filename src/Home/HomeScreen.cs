/*
 * Sets up the home screen with a HomeController. On each HUD setup it replaces all HUD components:
 * the title and settings go on the top panel, and the hint count, the store and one randomly
 * chosen extra view go on the bottom panel.
 */
using WordSlide.Hud;
using WordSlide.Screen;
using WordSlide.Utils;

namespace WordSlide.Home
{
    class HomeScreen : ScreenBase
    {
        internal HomeScreen()
        {
            Controller = new HomeController();
        }

        internal override void InitialiseHud()
        {
            ScreenController.HudController.Clear();
            ScreenController.HudController.AddComponent(new HudTitleView("WordSlide", 3f, HudComponentView.PanelPosition.TOP));
            ScreenController.HudController.AddComponent(new HudSettingsView(1f, HudComponentView.PanelPosition.TOP));
            ScreenController.HudController.AddComponent(new HudHintCountView(1f, HudComponentView.PanelPosition.BOTTOM));
            ScreenController.HudController.AddComponent(new HudStoreView(1f, HudComponentView.PanelPosition.BOTTOM, true));
            // A coin toss picks one of the two views each time the HUD is set up.
            ScreenController.HudController.AddComponent(RandomUtils.CoinToss() 
                                                        ? new HudGridditionView(1f, HudComponentView.PanelPosition.BOTTOM) 
                                                        : new HudWordClusterView(1f, HudComponentView.PanelPosition.BOTTOM));
        }
    }
}

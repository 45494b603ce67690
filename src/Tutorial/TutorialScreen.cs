/*
 * Hosts the tutorial's controller and sets up its HUD. The back button and level info go on the
 * top panel, and the hint count and solve-letter control go on the bottom panel.
 */
using WordSlide.GameCore;
using WordSlide.Hud;
using WordSlide.Screen;

namespace WordSlide.Tutorial {
    internal class TutorialScreen : ScreenBase {

        internal TutorialScreen() {
            Controller = new TutorialController();
        }

        internal override void InitialiseHud() {
            // The HUD is cleared first, so components left by a previous screen do not remain.
            ScreenController.HudController.Clear();

            // Top
            ScreenController.HudController.AddComponent(new HudBackView(Controller as IHudController, 1, HudComponentView.PanelPosition.TOP));
            // The direct cast to TutorialController relies on the controller assigned in the
            // constructor; any other controller type would make this line throw.
            ScreenController.HudController.AddComponent(new HudLevelInfoView((Controller as TutorialController).Level, true, 3, HudComponentView.PanelPosition.TOP));

            // Bottom
            ScreenController.HudController.AddComponent(new HudHintCountView(1, HudComponentView.PanelPosition.BOTTOM));
            ScreenController.HudController.AddComponent(new HudSolveLetterView(Controller as IGameController, 1, HudComponentView.PanelPosition.BOTTOM, false));
        }
    }
}

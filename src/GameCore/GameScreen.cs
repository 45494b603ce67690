/*
 * Wraps a level in a screen. The constructor creates the GameController that runs it, and
 * InitialiseHud rebuilds the HUD: back, level info and settings across the top, then hint count,
 * store and the reveal-tile button along the bottom.
 */
using WordSlide.Hud;
using WordSlide.Screen;

namespace WordSlide.GameCore
{
  internal class GameScreen : ScreenBase
  {
    private readonly Level level;

    internal GameScreen(Level level)
    {
      this.level = level;

      Controller = new GameController(level);
    }

    internal override void InitialiseHud()
    {
      ScreenController.HudController.Clear();
      ScreenController.HudController.AddComponent(new HudBackView(Controller as IHudController, 1f, HudComponentView.PanelPosition.TOP));
      ScreenController.HudController.AddComponent(new HudLevelInfoView(level, false, 3f, HudComponentView.PanelPosition.TOP));
      ScreenController.HudController.AddComponent(new HudSettingsView(1f, HudComponentView.PanelPosition.TOP));
      ScreenController.HudController.AddComponent(new HudHintCountView(1f, HudComponentView.PanelPosition.BOTTOM));
      ScreenController.HudController.AddComponent(new HudStoreView(1f, HudComponentView.PanelPosition.BOTTOM, true));
      // GameController finds this view through First, so it must be present on every game screen.
      ScreenController.HudController.AddComponent(new HudSolveLetterView(Controller as IGameController, 1f, HudComponentView.PanelPosition.BOTTOM));
    }
  }
}

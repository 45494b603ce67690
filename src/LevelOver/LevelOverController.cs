/*
 * Controls the level-over overlay. It builds a single view container and reports the finished
 * level and elapsed seconds to analytics as soon as it is constructed. Its three exits, GoBack,
 * GoNext and Replay, each start by removing the top screen. GoBack and GoNext then also call
 * RemoveGameScreens before pushing their new screen, while Replay directly pushes a fresh game
 * screen for the same level.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using WordSlide.Common;
using WordSlide.Screen;
using WordSlide.Analytics;
using WordSlide.LevelSelection;
using WordSlide.GameCore;

namespace WordSlide.LevelOver
{
    class LevelOverController : ControllerBase, ILevelOverController
    {
        /// <summary>
        /// The overlay covers the whole screen, unlike the selection controller, which leaves room
        /// for the HUD.
        /// </summary>
        public override Rectangle Bounds { get; set; } = GameRoot.Instance.ScreenBounds;
        private readonly Level level;

        internal LevelOverController(Level level, int seconds) : base()
        {
            this.level = level;
            this.ViewContainers.Add(new LevelOverViewContainer(this, level, seconds));

            AnalyticsController.LevelCompleted(level, seconds);
        }

        internal override void GeneratePortraitGraphics()
        {
            // The container added in the constructor takes the controller's full-screen bounds
            // before the base pass lays out its views.
            this.ViewContainers.First().SetOriginalBounds(this.Bounds);

            base.GeneratePortraitGraphics();
        }

        public void GoBack()
        {
            ScreenController.RemoveScreen();
            ScreenController.RemoveGameScreens();
            // The selection screen is rebuilt from the finished level's type, grid height (as
            // rows) and grid width (as columns), so it lists that same group of levels.
            ScreenController.AddScreen(new LevelSelectionScreen(this.level.LevelType, this.level.Grid.Height, this.level.Grid.Width));
        }

        public void GoNext()
        {
            ScreenController.RemoveScreen();
            // The next level comes from the database. The overlay and the finished game screen
            // beneath it are removed.
            ScreenController.RemoveGameScreens();
            ScreenController.AddScreen(new GameScreen(GameRoot.Instance.Db.GetNextLevel(this.level)));
        }

        public void Replay()
        {
            ScreenController.RemoveScreen();
            ScreenController.AddScreen(new GameScreen(this.level));
        }
    }
}

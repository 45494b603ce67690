/*
 * Controls the level-selection list. It sizes the area between the top HUD panel plus the progress
 * bar and the bottom HUD panel. It builds one scrolling container for the requested level type and
 * grid size. When an unlocked level is chosen, it swaps the selection screen for a game screen.
 */
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using WordSlide.Common;
using WordSlide.GameCore;
using WordSlide.Hud;
using WordSlide.Screen;
using WordSlide.Sound;
using WordSlide.Utils;

namespace WordSlide.LevelSelection
{
    class LevelSelectionController : ControllerBase, ILevelSelectionController, IHudController
    {
        /// <summary>
        /// Starts below the top HUD panel plus the progress bar's real height. Its height is the
        /// screen height minus the total HUD height and that same progress bar height, so the list
        /// fills the gap between the panels.
        /// </summary>
        public override Rectangle Bounds { get; set; } = new Rectangle(0, (int)((GameRoot.Instance.ScreenSize.Y * HudController.PANEL_HEIGHT) + ScreenBase.ProgressController.RealBounds.Height), (int)GameRoot.Instance.ScreenSize.X, (int)(GameRoot.Instance.ScreenSize.Y - (GameRoot.Instance.ScreenSize.Y * HudController.TOTAL_HEIGHT) - ScreenBase.ProgressController.RealBounds.Height));

        /// <summary>
        /// Looked up on each access from ViewContainers. It relies on the constructor having added
        /// the container.
        /// </summary>
        private LevelSelectionViewContainer container => this.ViewContainers.OfType<LevelSelectionViewContainer>().First();

        internal LevelSelectionController(string levelType, int rows, int columns) : base()
        {
            this.ViewContainers.Add(new LevelSelectionViewContainer(this, levelType, rows, columns));
        }

        internal override void GeneratePortraitGraphics()
        {
            // The container's top is placed at the progress bar's Bounds bottom rather than the
            // controller's own top. Its height uses the progress bar's Bounds height in place of
            // the RealBounds used for the property above.
            this.container.SetOriginalBounds(new Rectangle(this.Bounds.Left, ScreenBase.ProgressController.Bounds.Bottom, this.Bounds.Width, (int)(GameRoot.Instance.ScreenSize.Y - (GameRoot.Instance.ScreenSize.Y * HudController.TOTAL_HEIGHT) - ScreenBase.ProgressController.Bounds.Height)));

            base.GeneratePortraitGraphics();
        }

        public void LevelSelected(Level level)
        {
            // Taps on locked levels do nothing at all: no sound plays and the screens do not
            // change.
            if (level.IsUnlocked)
            {
                // The selection screen is removed before the game screen is added, so the game
                // replaces it instead of stacking on top of it.
                ScreenController.RemoveScreen();
                SoundController.Play(SoundController.SoundType.MENU_OPTION);
                ScreenController.AddScreen(new GameCore.GameScreen(level));
            }
        }

        public void GoBack()
        {
            ScreenController.RemoveScreen();
        }
    }
}

/*
 * Runs the home menu: it owns one HomeViewContainer, sizes it to the area under the progress bar,
 * refreshes its groups when the screen returns to the top, and opens a level selection screen for
 * a touched group.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using System.Linq;
using WordSlide.GameCore;
using WordSlide.LevelSelection;

namespace WordSlide.Home
{
    class HomeController : ControllerBase, IHomeController
    {
        /// <summary>
        /// Starts at the progress bar's bottom edge; the height is the screen height less a
        /// PANEL_HEIGHT share of it and less the bar's height.
        /// </summary>
        public override Rectangle Bounds { get; set; } = new Rectangle(0, Screen.ScreenBase.ProgressController.Bounds.Bottom, (int)GameRoot.Instance.ScreenSize.X, (int)(GameRoot.Instance.ScreenSize.Y - GameRoot.Instance.ScreenSize.Y * Hud.HudController.PANEL_HEIGHT - Screen.ScreenBase.ProgressController.Bounds.Height));

        private HomeViewContainer homeViewContainer => ViewContainers.OfType<HomeViewContainer>().First();

        internal HomeController()
        {
            ViewContainers.Add(new HomeViewContainer(this));
        }

        internal override void BecameTop()
        {
            base.BecameTop();
            // Reloading rebuilds the cards, because each card fixes its unlocked and complete
            // flags when it is built.
            homeViewContainer.SetupGroups();
        }

        internal override void GeneratePortraitGraphics()
        {
            homeViewContainer.SetOriginalBounds(new Rectangle(Bounds.Left, Bounds.Top, Bounds.Width, Bounds.Height));
            base.GeneratePortraitGraphics();
        }

        public void HomeItemSelected(List<Level> levels)
        {
            // The group's first level supplies the type and grid size, so an empty list throws
            // here.
            Level level = levels[0];
            Sound.SoundController.Play(Sound.SoundController.SoundType.MENU_OPTION);
            Screen.ScreenController.AddScreen(new LevelSelectionScreen(level.LevelType, level.Grid.Height, level.Grid.Width));
        }
    }
}

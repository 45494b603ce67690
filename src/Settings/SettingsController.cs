/*
 * Builds the settings screen's body: the constructor makes five rows in a fixed order and gives
 * them to one SettingsViewContainer, whose row views call ItemSelected when tapped.
 * GeneratePortraitGraphics hands the controller's Bounds to that container before the base pass
 * runs. ItemSelected plays the menu sound and then acts on the row's type. GoBack pops the top
 * screen off ScreenController.
 */
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;

using WordSlide.Content;
using WordSlide.Hud;
using WordSlide.Screen;
using WordSlide.Sound;
using WordSlide.Tutorial;

namespace WordSlide.Settings
{
    /// <summary>
    /// Runs the settings rows: sound and theme toggle and are saved, the tutorial and the Facebook
    /// page open, the version is shown only.
    /// </summary>
    class SettingsController : ControllerBase, ISettingsController, IHudController
    {
        /// <summary>
        /// Full width, from the progress bar's bottom down to where the hud's share of the height
        /// starts. For instance, a 1600-pixel-high screen, a TOTAL_HEIGHT of 0.2 and a 100-pixel
        /// bar at the top give a height of 1600 - 320 - 100 = 1180.
        /// </summary>
        public override Rectangle Bounds { get; set; } = new Rectangle(0, ScreenBase.ProgressController.Bounds.Bottom, (int)GameRoot.Instance.ScreenSize.X, (int)(GameRoot.Instance.ScreenSize.Y - GameRoot.Instance.ScreenSize.Y * HudController.TOTAL_HEIGHT - ScreenBase.ProgressController.Bounds.Height));

        /// <summary>
        /// Looked up by type on each use; First throws unless the constructor's Add has run.
        /// </summary>
        private SettingsViewContainer container => ViewContainers.OfType<SettingsViewContainer>().First();

        internal SettingsController()
        {
            List<SettingsItem> items = new List<SettingsItem>
            {
                new SettingsItem(SettingsItem.ItemType.SOUND, AssetController.Sound),
                new SettingsItem(SettingsItem.ItemType.THEME),
                new SettingsItem(SettingsItem.ItemType.TUTORIAL, AssetController.Tutorial),
                new SettingsItem(SettingsItem.ItemType.FACEBOOK, AssetController.Facebook),
                new SettingsItem(SettingsItem.ItemType.VERSION),
            };
            ViewContainers.Add(new SettingsViewContainer(this, items));
        }

        internal override void GeneratePortraitGraphics()
        {
            // Set first, so the container already has the controller's bounds when the base pass
            // runs.
            container.SetOriginalBounds(Bounds);
            base.GeneratePortraitGraphics();
        }

        public void ItemSelected(SettingsItem item)
        {
            // Played before the switch, so every row clicks, even VERSION, which no case handles.
            SoundController.Play(SoundController.SoundType.MENU_OPTION);
            switch (item.Type)
            {
                case SettingsItem.ItemType.SOUND:
                    GameRoot.Instance.Player.ToggleSound();
                    break;
                case SettingsItem.ItemType.THEME:
                    GameRoot.Instance.Player.ToggleTheme();
                    break;
                case SettingsItem.ItemType.TUTORIAL:
                    ScreenController.AddScreen(new TutorialScreen());
                    break;
                case SettingsItem.ItemType.FACEBOOK:
                    GameRoot.Instance.Platform.GoToFacebook();
                    break;
            }
        }

        public void GoBack()
        {
            ScreenController.RemoveScreen();
        }
    }
}

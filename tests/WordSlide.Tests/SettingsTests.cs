/*
 * Drives the settings screen as a player would. Each test goes home, taps the HUD settings button,
 * picks a row by its item type and taps it. Results are checked in the saved player or in the
 * screen left on top.
 */
using WordSlide.Data;
using WordSlide.Screen;
using WordSlide.Settings;
using WordSlide.Tutorial;
using Xunit;

namespace WordSlide.Tests
{
    [Collection("game")]
    public class SettingsTests
    {
        readonly GameFixture fixture;

        public SettingsTests(GameFixture fixture) { this.fixture = fixture; }

        /// <summary>
        /// Asserts that the tap put a SettingsScreen on top before searching its controller, so a
        /// row is never looked for in another screen.
        /// </summary>
        static SettingsItemView Row(SettingsItem.ItemType type)
        {
            Play.Home();
            Play.Tap(Play.Hud<Hud.HudSettingsView>());
            Assert.IsType<SettingsScreen>(Play.Top);
            return Play.View<SettingsItemView>(Play.Controller<SettingsController>(Play.Top), v => v.Item.Type == type);
        }

        [Fact]
        public void SoundRowFlipsAndSavesTheSound()
        {
            fixture.Run(() =>
            {
                bool before = Play.Player.IsSoundOn;
                Play.Tap(Row(SettingsItem.ItemType.SOUND));
                Assert.Equal(!before, fixture.Game.Db.GetPlayer().IsSoundOn);
                // After a row is used, the back button must return to the home screen.
                Play.Tap(Play.Hud<Hud.HudBackView>());
                Assert.IsType<Home.HomeScreen>(Play.Top);
            });
        }

        [Fact]
        public void ThemeRowFlipsAndSavesTheTheme()
        {
            fixture.Run(() =>
            {
                Player.ThemeType before = Play.Player.Theme;
                Play.Tap(Row(SettingsItem.ItemType.THEME));
                Assert.NotEqual(before, fixture.Game.Db.GetPlayer().Theme);
            });
        }

        [Fact]
        public void TutorialRowStartsTheTutorial()
        {
            fixture.Run(() =>
            {
                Play.Tap(Row(SettingsItem.ItemType.TUTORIAL));
                Assert.IsType<TutorialScreen>(Play.Top);
            });
        }
    }
}

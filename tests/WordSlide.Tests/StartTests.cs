/*
 * Checks what the first start of the game produces and the level data seeded into the database.
 * The first-frame screens and play count are read from values the fixture holds, and the saved
 * player is read back through the fixture. Fresh DatabaseHelper instances show that reopening
 * reads the existing rows.
 */
using System.Linq;
using WordSlide.Data;
using WordSlide.GameCore;
using Xunit;

namespace WordSlide.Tests
{
    [Collection("game")]
    public class StartTests
    {
        readonly GameFixture fixture;

        public StartTests(GameFixture fixture) { this.fixture = fixture; }

        [Fact]
        public void FirstLaunchShowsTutorialOverDailyRewardOverHomeAndSavesOnePlay()
        {
            // The expected screens are listed from the top down: the tutorial sits over the daily
            // reward, which sits over home.
            Assert.Equal(new[] { "TutorialScreen", "DailyHintsScreen", "HomeScreen" }, fixture.ScreensAfterFirstFrame);
            Assert.Equal(1, fixture.PlayCountAfterFirstFrame);
            // Read later from the database, the saved play count must still be exactly 1.
            Assert.Equal(1, fixture.Run(() => fixture.Game.Db.GetPlayer().PlayCount));
        }

        [Fact]
        public void LevelsAreSeededOnceFromTheLevelFile()
        {
            fixture.Run(() =>
            {
                var levels = fixture.Game.Db.GetLevels().ToList();
                Assert.Equal(12, levels.Count);
                // Level numbers run from 1 to 12 in order, and the first six levels come in pairs
                // that share a type.
                Assert.Equal(Enumerable.Range(1, 12), levels.Select(l => l.Number));
                Assert.Equal(new[] { "BODY", "BODY", "COLOURS", "COLOURS", "MAMMALS", "MAMMALS" }, levels.Take(6).Select(l => l.LevelType));
                // Only level 1 is unlocked as seeded; the highest levels stay locked in every test.
                Assert.True(new DatabaseHelper().GetLevel(1).IsUnlocked);
                Assert.False(new DatabaseHelper().GetLevel(11).IsUnlocked);

                // The next start reopens the same file: the same rows, not a second seed.
                var reopened = new DatabaseHelper().GetLevels().ToList();
                Assert.Equal(levels.Select(l => l.Id), reopened.Select(l => l.Id));
                Assert.Equal(levels.Select(l => l.LevelType), reopened.Select(l => l.LevelType));
            });
        }
    }
}

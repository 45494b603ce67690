/*
 * Exercises the player's rules one at a time against the live Play.Player inside the shared game
 * fixture. Changes go through the player's own methods, and a fresh read of the saved player then
 * shows that the value was persisted. Time-based tests set a timestamp directly and read the
 * computed flag back.
 */
using System;
using WordSlide.Data;
using WordSlide.Utils;
using Xunit;

namespace WordSlide.Tests
{
    /// <summary>
    /// The player's rules, read back from the database where they are saved.
    /// </summary>
    [Collection("game")]
    public class PlayerRuleTests
    {
        readonly GameFixture fixture;

        public PlayerRuleTests(GameFixture fixture) { this.fixture = fixture; }

        /// <summary>
        /// Fetches a new copy on every access, so an assertion sees what reached the database
        /// rather than the in-memory player that was just changed.
        /// </summary>
        Player Saved => fixture.Game.Db.GetPlayer();

        [Fact]
        public void ThemeToggleGoesLightDarkLightAndIsSaved()
        {
            fixture.Run(() =>
            {
                Player player = Play.Player;
                player.Theme = Player.ThemeType.LIGHT;
                player.ToggleTheme();
                Assert.Equal(Player.ThemeType.DARK, Saved.Theme);
                player.ToggleTheme();
                Assert.Equal(Player.ThemeType.LIGHT, Saved.Theme);
            });
        }

        [Fact]
        public void WordCountOfTwentyWrapsOnTheNextWord()
        {
            fixture.Run(() =>
            {
                Player player = Play.Player;
                // Starts one short of twenty. The first increment reaches 20 and completes the
                // count, and the second wraps back to 1 rather than going to 21.
                player.WordCountBeforeHint = 19;
                player.IncrementWordCount();
                Assert.Equal(20, Saved.WordCountBeforeHint);
                Assert.True(player.IsWordCountCompleted);
                player.IncrementWordCount();
                Assert.Equal(1, Saved.WordCountBeforeHint);
            });
        }

        [Fact]
        public void DailyHintsAreNeededAgainOnTheNextDayOnly()
        {
            fixture.Run(() =>
            {
                Player player = Play.Player;
                player.DailyHintsShown();
                Assert.False(player.AreFreeHintsNeeded);
                // Moving the last free-hint time back to the start of yesterday is enough to make
                // the hints due again.
                player.TimeOfLastFreeHints = NumberUtils.ConvertToEpoch(DateTime.Today.AddDays(-1));
                Assert.True(player.AreFreeHintsNeeded);
            });
        }

        [Fact]
        public void SaleIsOnlyOnForAnHour()
        {
            fixture.Run(() =>
            {
                Player player = Play.Player;
                player.StartSale();
                Assert.True(fixture.Game.IsSaleOn);
                // Sixty-one minutes back is just past the one-hour window, so the sale must read
                // as off.
                player.TimeSaleStarted = NumberUtils.ConvertToEpoch(DateTime.Now.AddMinutes(-61));
                Assert.False(fixture.Game.IsSaleOn);
            });
        }

        [Fact]
        public void SpendAmountRefusesWhatThePlayerCannotAfford()
        {
            fixture.Run(() =>
            {
                Player player = Play.Player;
                player.Hints = 2;
                // Asking for 3 hints when only 2 are held must fail and leave the balance
                // untouched.
                Assert.False(player.SpendAmount(3));
                Assert.Equal(2, player.Hints);
                Assert.True(player.SpendAmount(2));
                Assert.Equal(0, Saved.Hints);
            });
        }

        [Fact]
        public void RatingIsAskedFromTwentyFiveLevelsEveryTenWhileLater()
        {
            fixture.Run(() =>
            {
                Player player = Play.Player;
                player.Rating = Player.RatingType.LATER;
                // 24 is below the threshold. With LATER, 25 asks, 30 does not and 35 asks again.
                player.LevelsFinished = 24;
                Assert.False(player.ShouldAskRating);
                player.LevelsFinished = 25;
                Assert.True(player.ShouldAskRating);
                player.LevelsFinished = 30;
                Assert.False(player.ShouldAskRating);
                player.LevelsFinished = 35;
                Assert.True(player.ShouldAskRating);
                player.Rating = Player.RatingType.NEVER;
                Assert.False(player.ShouldAskRating);
                // Leaves the player at LATER with no levels finished, because Play.Player outlives
                // this test.
                player.Rating = Player.RatingType.LATER;
                player.LevelsFinished = 0;
            });
        }
    }
}

/*
 * Checks the platform layer under the shared game fixture: the store pages it opens and the path
 * where the database is opened. The link tests capture console output while an action runs through
 * the fixture, then search that text for the expected store address.
 */
using System;
using System.IO;
using System.Reflection;
using SQLite;
using Xunit;

namespace WordSlide.Tests
{
    [Collection("game")]
    public class PlatformTests
    {
        readonly GameFixture fixture;

        public PlatformTests(GameFixture fixture) { this.fixture = fixture; }

        /// <summary>
        /// Swaps Console.Out for a StringWriter only while the action runs. The finally restores
        /// the previous writer even if the action throws, so later tests still print to the real
        /// console.
        /// </summary>
        string Printed(Action action)
        {
            var output = new StringWriter();
            TextWriter before = Console.Out;
            Console.SetOut(output);
            try { fixture.Run(action); }
            finally { Console.SetOut(before); }
            return output.ToString();
        }

        [Fact]
        public void GoToGridditionFallsBackToTheStorePageWhenTheMarketLinkFails()
        {
            string printed = Printed(() => fixture.Game.Platform.GoToGriddition());
            Assert.Contains("https://play.google.com/store/apps/details?id=com.karma.griddition", printed);
            Assert.DoesNotContain("market://", printed);
        }

        [Fact]
        public void OpenRatingOpensTheGamesStorePage()
        {
            Assert.Contains("https://play.google.com/store/apps/details?id=com.karma.wordslide", Printed(() => fixture.Game.Platform.OpenRating()));
        }

        [Fact]
        public void DatabaseIsOpenedAtThePlatformsPath()
        {
            fixture.Run(() =>
            {
                // Reads the helper's private connection field by reflection, because the path that
                // connection actually opened must equal the platform's path.
                var connection = (SQLiteConnection)typeof(Data.DatabaseHelper).GetField("connection", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fixture.Game.Db);
                Assert.Equal(Path.Combine(fixture.Home, "Documents", "wordslide.db"), fixture.Game.Platform.GetDatabasePath());
                Assert.Equal(fixture.Game.Platform.GetDatabasePath(), connection.DatabasePath);
                Assert.True(File.Exists(connection.DatabasePath));
            });
        }
    }
}

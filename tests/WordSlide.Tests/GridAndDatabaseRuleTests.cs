/*
 * Tests Grid's move rules on a small grid built by hand, and DatabaseHelper's level order and
 * unlock writes on the shared game's database. The grid tests build their own grid and never touch
 * the game. The database tests go through fixture.Run to use the game's thread and its Db. They
 * check what was saved by reading it back through a fresh DatabaseHelper.
 */
using System.Linq;
using WordSlide.Data;
using WordSlide.GameCore;
using Xunit;

namespace WordSlide.Tests
{
    [Collection("game")]
    public class GridAndDatabaseRuleTests
    {
        readonly GameFixture fixture;

        public GridAndDatabaseRuleTests(GameFixture fixture) { this.fixture = fixture; }

        /// <summary>
        /// NOSE across and NECK down, the shared N fixed.
        /// </summary>
        static Grid NewGrid() => new Grid("NOSE E... C... K...", "*... .... .... ....", 0);

        [Fact]
        public void LockedTilesAreNeitherPickedUpNorSwappedWith()
        {
            Grid grid = NewGrid();
            Tile locked = grid.Tiles.First(t => t.IsLocked);
            // Tiles with an empty letter are skipped, so the picked-up tile has a letter that
            // could move.
            Tile free = grid.Tiles.First(t => !t.IsLocked && t.CurrentLetter != "");
            string lockedLetter = locked.CurrentLetter, freeLetter = free.CurrentLetter;

            Assert.False(grid.TilePickedUp(locked));
            Assert.True(grid.TilePickedUp(free));
            // Dropping the held free tile on the locked one must swap nothing, yet still release
            // the hold, as the null CurrentHeld shows.
            grid.TileDroppedOn(locked);

            Assert.Equal(lockedLetter, locked.CurrentLetter);
            Assert.Equal(freeLetter, free.CurrentLetter);
            Assert.Null(grid.CurrentHeld);
        }

        [Fact]
        public void SolveTileRefusesLockedAndOffPathTiles()
        {
            Grid grid = NewGrid();
            Assert.False(grid.SolveTile(grid.Tiles.First(t => t.IsLocked)));
            // The first refusal is for a locked tile and the second for a tile off the solution
            // path; both leave the grid unchanged.
            Assert.False(grid.SolveTile(grid.Tiles.First(t => !t.IsOnSolutionPath)));

            Tile wrong = grid.Tiles.First(t => !t.IsLocked && !t.IsCorrect);
            // A free tile with the wrong letter is accepted: it takes its solved letter and
            // becomes locked.
            Assert.True(grid.SolveTile(wrong));
            Assert.Equal(wrong.SolvedLetter, wrong.CurrentLetter);
            Assert.True(wrong.IsLocked);
        }

        [Fact]
        public void DropWithNothingHeldDoesNothing()
        {
            Grid grid = NewGrid();
            // Each letter is followed by a separator, so empty letters still count in the snapshot
            // and tiles compare position by position.
            string before = string.Concat(grid.Tiles.Select(t => t.CurrentLetter + "|"));
            Assert.False(grid.TileDroppedOn(grid.Tiles.First(t => !t.IsLocked)));
            Assert.Equal(before, string.Concat(grid.Tiles.Select(t => t.CurrentLetter + "|")));
        }

        [Fact]
        public void ResetRestoresTheScrambledStart()
        {
            Grid grid = NewGrid();
            string start = string.Concat(grid.Tiles.Select(t => t.CurrentLetter + "|"));
            // Solving every free tile on the path makes IsSolved true, which is the state that
            // Reset must undo.
            foreach (Tile tile in grid.Tiles.Where(t => t.IsOnSolutionPath && !t.IsLocked).ToList())
                grid.SolveTile(tile);
            Assert.True(grid.IsSolved);

            grid.Reset();

            Assert.Equal(start, string.Concat(grid.Tiles.Select(t => t.CurrentLetter + "|")));
            // The locks that SolveTile added are cleared again; only the N fixed by the layout
            // stays locked.
            Assert.Equal(new[] { "N" }, grid.Tiles.Where(t => t.IsLocked).Select(t => t.SolvedLetter));
        }

        [Fact]
        public void NextPreviousAndLastLevel()
        {
            fixture.Run(() =>
            {
                DatabaseHelper db = fixture.Game.Db;
                // Level 1 has no previous level, and level 12 has no next level and counts as the
                // last, so the game database is expected to hold twelve levels in order.
                Assert.Null(db.GetPreviousLevel(db.GetLevel(1)));
                Assert.Equal(2, db.GetNextLevel(db.GetLevel(1)).Number);
                Assert.Equal(11, db.GetPreviousLevel(db.GetLevel(12)).Number);
                Assert.Null(db.GetNextLevel(db.GetLevel(12)));
                Assert.True(db.IsLastLevel(db.GetLevel(12)));
                Assert.False(db.IsLastLevel(db.GetLevel(11)));
            });
        }

        [Fact]
        public void UnlockNextLeavesAnUnlockedLevelAlone()
        {
            fixture.Run(() =>
            {
                DatabaseHelper db = fixture.Game.Db;
                Level second = db.GetLevel(2);
                db.UnlockNext(db.GetLevel(1));
                // A fresh DatabaseHelper reads what was written, not the Level object that Db
                // holds in memory.
                Assert.True(new DatabaseHelper().GetLevel(2).IsUnlocked);

                // An unsaved change stays unsaved: an unlocked level is not written again.
                float seconds = new DatabaseHelper().GetLevel(2).SecondsInLevel;
                // This changes only the object in memory. If the second UnlockNext rewrote level
                // 2, the fresh read would show the extra 100 seconds.
                second.SecondsInLevel = seconds + 100;
                db.UnlockNext(db.GetLevel(1));
                Assert.Equal(seconds, new DatabaseHelper().GetLevel(2).SecondsInLevel);
                // Puts the value back, so a later save of this object does not store the extra
                // seconds.
                second.SecondsInLevel = seconds;
            });
        }
    }
}

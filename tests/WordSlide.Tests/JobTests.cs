/*
 * Plays the shared game end to end through its screen stack, using the Play helpers. Taps and
 * drags go to the top screen, animations are settled, and results are read from controllers, views
 * and the player, often through private fields by reflection. Every test starts from Play.Home or
 * Play.OpenLevel, so the screens that an earlier test leaves behind do not matter. Some tests put
 * player values back when they finish. What was written to the database is checked through a fresh
 * DatabaseHelper.
 */
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework.Input.Touch;
using WordSlide.DailyHints;
using WordSlide.Data;
using WordSlide.GameCore;
using WordSlide.Home;
using WordSlide.LevelOver;
using WordSlide.LevelSelection;
using WordSlide.Popup;
using WordSlide.Screen;
using WordSlide.Store;
using WordSlide.Tutorial;
using Xunit;

namespace WordSlide.Tests
{
    /// <summary>
    /// The jobs the screens offer, played through the running game's screen stack.
    /// </summary>
    [Collection("game")]
    public class JobTests
    {
        readonly GameFixture fixture;

        public JobTests(GameFixture fixture) { this.fixture = fixture; }

        /// <summary>
        /// Reads a non-public field declared on the object's own runtime type. A name that is not
        /// found there makes GetField return null, and then the call throws.
        /// </summary>
        static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>
        /// Finds the view bound to the given Tile in any of the controller's containers; First
        /// throws if there is none.
        /// </summary>
        static TileView TileView(ControllerBase controller, Tile tile) => Play.View<TileView>(controller, v => v.Tile == tile);

        [Fact]
        public void HomeShowsOneRowPerGroupAndOpensOnlyUnlockedGroups()
        {
            fixture.Run(() =>
            {
                Play.Home();
                var home = Play.Controller<HomeController>(Play.Top);
                var rows = Play.Containers(home).SelectMany(c => c.Positionables).OfType<HomeItemView>().ToList();
                // There is one row per group, labelled by its first level's type and cell count.
                // BODY appears twice because its 16-cell and 25-cell levels form separate rows.
                Assert.Equal(new[] { "BODY 16", "COLOURS 16", "MAMMALS 16", "FRUIT AND VEG 25", "KITCHEN 25", "BODY 25" },
                    rows.Select(r => $"{r.Levels[0].LevelType} {r.Levels[0].Grid.CellCount}"));
                Assert.All(rows, r => Assert.Equal(2, r.Levels.Count));

                // The MAMMALS group is expected to be locked, so tapping it leaves Home on top.
                Play.Tap(rows.First(r => r.Levels[0].LevelType == "MAMMALS"));
                Assert.IsType<HomeScreen>(Play.Top);

                Play.Tap(rows[0]);
                Assert.IsType<LevelSelectionScreen>(Play.Top);
            });
        }

        [Fact]
        public void LevelListOpensUnlockedLevelsInPlaceOfTheList()
        {
            fixture.Run(() =>
            {
                Play.Home();
                ScreenController.AddScreen(new LevelSelectionScreen("MAMMALS", 4, 4));
                var list = Play.Controller<LevelSelectionController>(Play.Top);
                // This only checks that a header view exists; View throws when it finds none.
                Play.View<LevelSelectionHeaderView>(list);
                var rows = Play.Containers(list).SelectMany(c => c.Positionables).OfType<LevelSelectionItemView>().ToList();
                Assert.Equal(2, rows.Count);
                // The first MAMMALS level is expected to be locked, so tapping it keeps the list
                // on top.
                Play.Tap(rows[0]);
                Assert.IsType<LevelSelectionScreen>(Play.Top);
                Play.Tap(Play.Hud<Hud.HudBackView>());
                Assert.IsType<HomeScreen>(Play.Top);

                ScreenController.AddScreen(new LevelSelectionScreen("BODY", 4, 4));
                list = Play.Controller<LevelSelectionController>(Play.Top);
                Play.Tap(Play.View<LevelSelectionItemView>(list, v => Field<Level>(v, "level").Number == 1));
                Assert.IsType<GameScreen>(Play.Top);
                // The list is replaced by the game, so only Home sits beneath the GameScreen.
                Assert.Single(ScreenController.GetDeepScreens());
            });
        }

        [Fact]
        public void DraggingSwapsLettersAndASpelledWordLocksCountsAndIsSaved()
        {
            fixture.Run(() =>
            {
                GameController game = Play.OpenLevel(5);
                Grid grid = fixture.Game.Db.GetLevel(5).Grid;
                Tile first = grid.Tiles.First(t => !t.IsLocked && t.CurrentLetter != "");
                // The second tile must hold a different letter, otherwise the swap would not show.
                Tile second = grid.Tiles.First(t => !t.IsLocked && t.CurrentLetter != "" && t.CurrentLetter != first.CurrentLetter);
                string firstLetter = first.CurrentLetter, secondLetter = second.CurrentLetter;
                Play.Drag(TileView(game, first), TileView(game, second));
                Assert.Equal(secondLetter, first.CurrentLetter);
                Assert.Equal(firstLetter, second.CurrentLetter);

                // Spell all of one word but its last free tile, then drag the missing letter in.
                Word word = grid.Words.First(w => !w.IsSolved);
                // The last free tile of the first unsolved word is left for the drag to complete.
                Tile last = word.Tiles.Last(t => !t.IsLocked);
                foreach (Tile tile in word.Tiles.Where(t => t != last && !t.IsCorrect))
                {
                    // These swaps change the Tile objects directly and bypass the controller, so
                    // nothing is locked or counted yet. The donor may be any free tile that holds
                    // the needed letter, except one already correct in this word.
                    Tile donor = grid.Tiles.First(t => !t.IsLocked && t.CurrentLetter == tile.SolvedLetter && !(word.Tiles.Contains(t) && t.IsCorrect));
                    (donor.CurrentLetter, tile.CurrentLetter) = (tile.CurrentLetter, donor.CurrentLetter);
                }
                // The last tile gets a wrong, non-empty letter from outside the word, so the word
                // is exactly one swap short.
                Tile missing = grid.Tiles.First(t => !t.IsLocked && !word.Tiles.Contains(t) && t.CurrentLetter != last.SolvedLetter && t.CurrentLetter != "");
                (missing.CurrentLetter, last.CurrentLetter) = (last.CurrentLetter, missing.CurrentLetter);
                // The holder is the tile outside the word that now carries the missing letter,
                // which the drag will bring in.
                Tile holder = grid.Tiles.First(t => !t.IsLocked && t != last && t.CurrentLetter == last.SolvedLetter && !word.Tiles.Contains(t));
                // The direct swaps must not have completed some other word without it being
                // counted. Otherwise the counts checked below could change for more than one word.
                Assert.DoesNotContain(grid.Words, w => w != word && w.IsSolved && !w.HasBeenSolved);
                // Starting at 19, the one word solved by the drag is expected to leave the counter
                // at 20 and the player with one more hint.
                Play.Player.WordCountBeforeHint = 19;
                int hints = Play.Player.Hints;

                Play.Drag(TileView(game, holder), TileView(game, last));

                Assert.True(word.IsSolved);
                Assert.All(word.Tiles, t => Assert.True(t.IsLocked));
                Assert.Equal(20, fixture.Game.Db.GetPlayer().WordCountBeforeHint);
                Assert.Equal(hints + 1, fixture.Game.Db.GetPlayer().Hints);
                // A fresh read of level 5 must match the letters in memory, which shows that the
                // move was saved.
                Assert.Equal(grid.Tiles.Select(t => t.CurrentLetter), new DatabaseHelper().GetLevel(5).Grid.Tiles.Select(t => t.CurrentLetter));
            });
        }

        [Fact]
        public void HintRevealsATileForOneHintOrOpensTheStore()
        {
            fixture.Run(() =>
            {
                GameController game = Play.OpenLevel(6);
                Grid grid = fixture.Game.Db.GetLevel(6).Grid;
                Play.Player.Hints = 5;
                Play.Tap(Play.Hud<HudSolveLetterView>());
                // The hint button turns on solve-letter mode. The highlighted tiles are the ones
                // it offers, and a wrong one is picked so the reveal visibly changes a letter.
                Assert.True(game.IsInSolveLetterMode);

                Tile tile = grid.Tiles.First(t => t.IsHighlighted && !t.IsCorrect);
                Play.Tap(TileView(game, tile));
                Assert.Equal(tile.SolvedLetter, tile.CurrentLetter);
                Assert.True(tile.IsLocked);
                Assert.Equal(4, fixture.Game.Db.GetPlayer().Hints);

                Play.Tap(Play.Hud<HudSolveLetterView>());
                // Tapping the button a second time leaves the mode without using a hint.
                Assert.False(game.IsInSolveLetterMode);

                Play.Player.Hints = 0;
                Play.Tap(Play.Hud<HudSolveLetterView>());
                // With no hints left, the same button opens the store instead.
                Assert.IsType<StoreScreen>(Play.Top);
                // Leaves the player with 10 hints for the tests that follow.
                Play.Player.Hints = 10;
            });
        }

        [Fact]
        public void NewThemeBannerShowsWhereTheCategoryChangesAndPlayDismissesIt()
        {
            fixture.Run(() =>
            {
                GameController sameTheme = Play.OpenLevel(4);
                // Level 4 shows no banner, while level 3, where the category changes, shows one.
                Assert.Empty(Play.Containers(sameTheme).OfType<NewThemeViewContainer>());

                GameController game = Play.OpenLevel(3);
                NewThemeViewContainer banner = Play.Containers(game).OfType<NewThemeViewContainer>().Single();
                Assert.True(fixture.Game.ScreenBounds.Intersects(banner.Bounds));
                Play.Tap(Play.View<NewThemeConfirmView>(game));
                Play.Settle();
                // The banner is dismissed by moving it off screen, not by removing it, so the same
                // container is checked against ScreenBounds.
                Assert.False(fixture.Game.ScreenBounds.Intersects(banner.Bounds));
            });
        }

        [Fact]
        public void FinishingALevelShowsTheOverlayUnlocksTheNextAndGoesOn()
        {
            fixture.Run(() =>
            {
                // Zeroing the count makes it predictable, so one finished level must read back as
                // 1.
                Play.Player.LevelsFinished = 0;
                GameController game = Play.OpenLevel(1);
                Play.SolveLevel(game, 1);

                Assert.IsType<LevelOverScreen>(Play.Top);
                Assert.True(new DatabaseHelper().GetLevel(2).IsUnlocked);
                Assert.Equal(1, fixture.Game.Db.GetPlayer().LevelsFinished);
                var overlay = Play.Controller<LevelOverController>(Play.Top);
                // The overlay's text is read from the private text field of each text view.
                Assert.Contains(Play.Containers(overlay).SelectMany(c => c.Positionables).OfType<LevelOverTextView>(),
                    v => Field<string>(v, "text").StartsWith("you completed level 1 in "));

                Play.Tap(Play.View<LevelOverNextView>(overlay));
                Assert.IsType<GameScreen>(Play.Top);
                Assert.Equal(2, Field<Level>(Play.Controller<GameController>(Play.Top), "level").Number);

                game = Play.OpenLevel(12);
                Play.SolveLevel(game, 12);
                overlay = Play.Controller<LevelOverController>(Play.Top);
                // Level 12 is the last, so its overlay offers no next button, and back leads to
                // level selection.
                Assert.Empty(Play.Containers(overlay).SelectMany(c => c.Positionables).OfType<LevelOverNextView>());
                Play.Tap(Play.View<LevelOverBackView>(overlay));
                Assert.IsType<LevelSelectionScreen>(Play.Top);
            });
        }

        [Fact]
        public void RatingPopupAfterTwentyFiveLevelsSavesEachAnswer()
        {
            fixture.Run(() =>
            {
                // Each round starts from a LATER rating and 24 finished levels, so finishing level
                // 1 makes the 25th. The popup then sits above the level-over screen. Tapping the
                // button whose text matches saves that rating and leaves the overlay on top.
                foreach (var (answer, saved) in new[] { ("never", Player.RatingType.NEVER), ("later", Player.RatingType.LATER), ("rate", Player.RatingType.RATED) })
                {
                    Play.Player.Rating = Player.RatingType.LATER;
                    Play.Player.LevelsFinished = 24;
                    GameController game = Play.OpenLevel(1);
                    Play.SolveLevel(game, 1);

                    Assert.IsType<PopupScreen>(Play.Top);
                    Play.Tap(Play.View<PopupButton>(Play.Controller<PopupController>(Play.Top), b => Field<string>(b, "text") == answer));
                    Assert.Equal(saved, fixture.Game.Db.GetPlayer().Rating);
                    Assert.IsType<LevelOverScreen>(Play.Top);
                }
                // Restores the rating and count, and saves them for later tests.
                Play.Player.Rating = Player.RatingType.LATER;
                Play.Player.LevelsFinished = 0;
                Play.Player.Save();
            });
        }

        /// <summary>
        /// Opens the daily hints screen from Home and taps the action to shuffle. It then runs 100
        /// frames of 16 ms, settling after each one so the shuffle can finish, and returns the item
        /// view of the given type.
        /// </summary>
        static DailyHintsItemView ShuffleAndPick(DailyHintsItem.ItemType type)
        {
            Play.Home();
            ScreenController.AddScreen(new DailyHintsScreen());
            Play.Settle();
            var daily = Play.Controller<DailyHintsController>(Play.Top);
            Play.Tap(Play.View<DailyHintsActionView>(daily));
            for (int i = 0; i < 100; i++)
            {
                Play.Update(16);
                Play.Settle();
            }
            return Play.View<DailyHintsItemView>(daily, v => v.Item.Type == type);
        }

        [Fact]
        public void DailyRewardGivesOnePickAfterTheShuffle()
        {
            fixture.Run(() =>
            {
                int hints = Play.Player.Hints;
                DailyHintsItemView full = ShuffleAndPick(DailyHintsItem.ItemType.FULL);
                Play.Tap(full);
                Assert.True(full.Item.IsWinner);
                // Picking the full item adds its Value to the player's hints.
                Assert.Equal(hints + full.Item.Value, fixture.Game.Db.GetPlayer().Hints);

                var daily = Play.Controller<DailyHintsController>(Play.Top);
                Play.Tap(Play.View<DailyHintsItemView>(daily, v => v != full));
                // A second pick changes nothing, because one pick is all the player gets.
                Assert.Equal(hints + full.Item.Value, fixture.Game.Db.GetPlayer().Hints);
                Play.Tap(Play.View<DailyHintsActionView>(daily));
                Assert.IsType<HomeScreen>(Play.Top);

                Play.Player.WordCountBeforeHint = 0;
                // From zero, the partial reward is expected to set WordCountBeforeHint to its
                // Value, while the hint count stays where the first pick left it.
                DailyHintsItemView partial = ShuffleAndPick(DailyHintsItem.ItemType.PARTIAL);
                Play.Tap(partial);
                Assert.Equal(partial.Item.Value, fixture.Game.Db.GetPlayer().WordCountBeforeHint);
                Assert.Equal(hints + full.Item.Value, fixture.Game.Db.GetPlayer().Hints);
            });
        }

        [Fact]
        public void TutorialRunsFromWelcomeToTheEnd()
        {
            fixture.Run(() =>
            {
                Play.Home();
                ScreenController.AddScreen(new TutorialScreen());
                Play.Settle();
                var tutorial = Play.Controller<TutorialController>(Play.Top);
                Grid grid = tutorial.Level.Grid;
                TutorialActionView next = Play.View<TutorialActionView>(tutorial);
                Assert.Equal("welcome to word slide", tutorial.GetExplanationText());
                Play.Tap(next);
                // The one action view moves the explanation on; two taps pass the welcome steps.
                Play.Tap(next);
                Assert.StartsWith("drag the 'E'", tutorial.GetExplanationText());

                Play.Drag(TileView(tutorial, grid.Tiles.First(t => !t.IsLocked && t.CurrentLetter == "E")),
                          TileView(tutorial, grid.Tiles.First(t => !t.IsLocked && t.IsOnSolutionPath && t.SolvedLetter == "E")));
                // One update lets the tutorial see the EYE word solved and move to its next text.
                tutorial.Update(Play.Elapsed(16));
                Assert.Equal("words lock when they are correct", tutorial.GetExplanationText());
                Assert.All(grid.Words.First(w => w.ToString() == "EYE").Tiles, t => Assert.True(t.IsLocked));

                for (int i = 0; i < 4; i++)
                    Play.Tap(next);
                Assert.StartsWith("tap 'use hint'", tutorial.GetExplanationText());
                Play.Tap(Play.Hud<HudSolveLetterView>());
                Assert.StartsWith("tap empty tile", tutorial.GetExplanationText());
                // The tile the hint highlights is the only one tapped, and revealing it ends the
                // hint step.
                Play.Tap(TileView(tutorial, grid.Tiles.First(t => t.IsHighlighted)));
                Assert.StartsWith("that's it!", tutorial.GetExplanationText());

                Play.Tap(next);
                Assert.IsType<HomeScreen>(Play.Top);
            });
        }

        [Fact]
        public void StuckReminderStartsAfterThirtyIdleSecondsAndAMoveStopsIt()
        {
            fixture.Run(() =>
            {
                GameController game = Play.OpenLevel(2);
                game.Update(Play.Elapsed(29000));
                Assert.False(Field<bool>(game, "isRemindHintMode"));
                // After 29 seconds the reminder is still off; 1.5 more seconds, 30.5 in all, turn
                // it on.
                game.Update(Play.Elapsed(1500));
                Assert.True(Field<bool>(game, "isRemindHintMode"));

                Grid grid = fixture.Game.Db.GetLevel(2).Grid;
                Tile[] free = grid.Tiles.Where(t => !t.IsLocked && t.CurrentLetter != "").Take(2).ToArray();
                // A drag between any two free tiles counts as a move and turns the reminder off.
                Play.Drag(TileView(game, free[0]), TileView(game, free[1]));
                Assert.False(Field<bool>(game, "isRemindHintMode"));
            });
        }
    }
}

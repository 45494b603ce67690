/*
 * Runs the interactive tutorial as a state machine over the State enum. The action button advances
 * it, and so do dragging and dropping one particular 'E' tile and the taps made in hint mode.
 * Dictionaries keyed by state give the explanation text, the finger's target and whether the
 * action button shows. The view container and its views read these through the controller
 * interfaces. Update locks solved words and fires effects once per word and once for the whole
 * grid. Draw renders the held letter and a pulsing finger sprite at the state's target, and
 * pressing the action button in FINISH removes the screen.
 */
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using WordSlide.Animation;
using WordSlide.Content;
using WordSlide.GameCore;
using WordSlide.Hud;
using WordSlide.Particles;
using WordSlide.Screen;
using WordSlide.Sound;
using WordSlide.Utils;

namespace WordSlide.Tutorial
{
    internal class TutorialController : ControllerBase, ITutorialController, IGameController, IHudController
    {
        /// <summary>
        /// Every dictionary below must hold an entry for every member, because each is indexed by
        /// currentState with no fallback.
        /// </summary>
        private enum State
        {
            START,
            HOW_FORM_WORDS,
            DRAG,
            DROP,
            WORDS_LOCK,
            SHOW_PROGRESS_BAR,
            PROGRESS_BAR_COMPLETION,
            EXPLAIN_HINTS,
            SHOW_HINTS,
            USE_HINT,
            FINISH
        }

        /// <summary>
        /// Length in milliseconds of one finger pulse; currentPulseTime wraps within 0 to 1499.
        /// </summary>
        private const int FINGER_PULSE_TIME = 1500;
        private int currentPulseTime;

        /// <summary>
        /// Spans the screen width and the height from the progress bar's bottom down to the HUD,
        /// whose height is TOTAL_HEIGHT times the screen height.
        /// </summary>
        public override Rectangle Bounds { get; set; } = new Rectangle(0, ScreenBase.ProgressController.Bounds.Bottom,
            (int)GameRoot.Instance.ScreenSize.X,
            (int)(GameRoot.Instance.ScreenSize.Y - GameRoot.Instance.ScreenSize.Y * HudController.TOTAL_HEIGHT - ScreenBase.ProgressController.Bounds.Height)
        );

        internal Level Level;
        private State currentState;
        private bool hasNotifyFinished;
        /// <summary>
        /// Set on press and reset on release, not updated while moving; Vector2.Zero means no
        /// finger is down, and Draw skips the floating letter then.
        /// </summary>
        private Vector2 prevPosition = Vector2.Zero;
        public bool IsInSolveLetterMode { get; set; }
        public int SolveTileCost { get; set; }

        private Grid grid => Level.Grid;
        /// <summary>
        /// Evaluated on every access; First throws if the container added in the constructor is
        /// absent.
        /// </summary>
        private TutorialViewContainer container => ViewContainers.OfType<TutorialViewContainer>().First();
        /// <summary>
        /// Null when the HUD has no solve-letter view; GetFingerPosition checks for this before
        /// using it.
        /// </summary>
        private HudSolveLetterView solveView => ScreenController.HudController.HudContainer.AllComponents.OfType<HudSolveLetterView>().FirstOrDefault();

        internal TutorialController()
        {
            Level = LevelFactory.GetTutorialLevel();
            // Reshuffles until every unlocked tile on the solution path has an empty letter, so
            // those slots start open.
            while (Level.Grid.Tiles.Any(tile => tile.IsOnSolutionPath && !tile.IsLocked && tile.CurrentLetter != ""))
            {
                Level.Grid.ShuffleTiles();
            }

            ViewContainers.Add(new TutorialViewContainer(this, this, Level));
        }

        internal override void GeneratePortraitGraphics()
        {
            container.SetOriginalBounds(Bounds);
            base.GeneratePortraitGraphics();
        }

        public override void HandleInput(TouchLocation touchLocation)
        {
            base.HandleInput(touchLocation);
            if (touchLocation.State == TouchLocationState.Pressed)
            {
                prevPosition = touchLocation.Position;
            }
            else if (touchLocation.State == TouchLocationState.Released)
            {
                prevPosition = Vector2.Zero;
                // Releasing lets go of any held tile; in DROP, lifting the finger outside the
                // correct slot sends the tutorial back to DRAG so the 'E' must be picked up again.
                if (grid.CurrentHeld != null)
                {
                    grid.CurrentHeld.IsHeld = false;
                    if (currentState == State.DROP && !container.CorrectDropBounds.Contains(touchLocation.Position))
                    {
                        currentState = State.DRAG;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilt on each call; the explanation view uppercases the text when drawing.
        /// </summary>
        private string GetExplanationForState()
        {
            var text = new Dictionary<State, string>
            {
                {State.START, "welcome to word slide"},
                {State.HOW_FORM_WORDS, "form words relating to the theme\nat the top of the screen"},
                {State.DRAG, "drag the 'E'\nto spell 'EYE'"},
                {State.DROP, "drop the 'E'\ninto the correct position"},
                {State.WORDS_LOCK, "words lock when they are correct"},
                {State.SHOW_PROGRESS_BAR, "collect power ups\nby solving words"},
                {State.PROGRESS_BAR_COMPLETION, "you get a free hint\nwhen it is full"},
                {State.EXPLAIN_HINTS, "use hints to help solve puzzles"},
                {State.SHOW_HINTS, "tap 'use hint'\nto enter hint mode"},
                {State.USE_HINT, "tap empty tile to solve\n(this one is free)"},
                {State.FINISH, "that's it!\nyou're ready to play wordslide"}
            };
            return text[currentState];
        }

        /// <summary>
        /// Vector2.Zero means no specific target, and Draw then points at the action button
        /// instead. Every entry is computed on each call. When no tile matches, GetBoundsOfTile
        /// gives Rectangle.Empty, whose centre is zero, so that case also falls back to the button.
        /// </summary>
        private Vector2 GetFingerPosition()
        {
            var position = new Dictionary<State, Vector2>
            {
                {State.START, Vector2.Zero},
                {State.HOW_FORM_WORDS, Vector2.Zero},
                {State.DRAG, container.GetBoundsOfTile(grid.Tiles.FirstOrDefault(t => !t.IsLocked && t.CurrentLetter == "E")).Center.ToVector2()},
                {State.DROP, container.GetBoundsOfTile(grid.Tiles.FirstOrDefault(t => !t.IsLocked && t.IsOnSolutionPath && t.SolvedLetter == "E")).Center.ToVector2()},
                {State.WORDS_LOCK, Vector2.Zero},
                {State.SHOW_PROGRESS_BAR, new Vector2(ScreenBase.ProgressController.Bounds.Right - Bounds.Width / 4, ScreenBase.ProgressController.Bounds.Bottom)},
                {State.PROGRESS_BAR_COMPLETION, Vector2.Zero},
                {State.EXPLAIN_HINTS, Vector2.Zero},
                {State.SHOW_HINTS, solveView == null ? Vector2.Zero : new Vector2(solveView.Bounds.Center.X, solveView.Bounds.Top)},
                {State.USE_HINT, container.GetBoundsOfTile(grid.Tiles.FirstOrDefault(t => t.IsHighlighted)).Center.ToVector2()},
                {State.FINISH, Vector2.Zero}
            };
            return position[currentState];
        }

        /// <summary>
        /// Works only in SHOW_HINTS and USE_HINT. Turning hint mode on hides tiles off the solution
        /// path, highlights the open path tiles and activates the HUD hint view; turning it off
        /// reverses all three.
        /// </summary>
        public void ToggleSolveLetterMode()
        {
            if (currentState != State.SHOW_HINTS && currentState != State.USE_HINT)
            {
                return;
            }
            IsInSolveLetterMode = !IsInSolveLetterMode;
            container.ToggleUnsolvableTileVisibilities(!IsInSolveLetterMode);
            container.ToggleSolvableHighlight(IsInSolveLetterMode);
            solveView.IsActive = IsInSolveLetterMode;

            // From SHOW_HINTS it moves on to the next step; from USE_HINT it returns to
            // SHOW_HINTS, so a second tap on the hint button leaves hint mode.
            currentState = currentState == State.SHOW_HINTS ? currentState.GetNextEnumValue() : State.SHOW_HINTS;
        }

        public void DismissNewTheme()
        {

        }

        /// <summary>
        /// In USE_HINT with hint mode on, a tile that the grid manages to solve ends the tutorial's
        /// tasks; a tile SolveTile rejects is ignored.
        /// </summary>
        public void TilePickedUp(Tile tile)
        {
            if (currentState == State.USE_HINT && IsInSolveLetterMode)
            {
                if (!grid.SolveTile(tile))
                {
                    return;
                }
                ToggleSolveLetterMode();
                // ToggleSolveLetterMode has just set SHOW_HINTS, so FINISH must be assigned after
                // that call.
                currentState = State.FINISH;
            }

            if (currentState == State.DRAG)
            {
                // Only the first unlocked tile showing 'E' may be picked up; any other tile is
                // ignored in DRAG.
                var tileToMove = grid.Tiles.FirstOrDefault(t => !t.IsLocked && t.CurrentLetter == "E");
                if (tile == tileToMove)
                {
                    grid.TilePickedUp(tile);
                    SoundController.Play(SoundController.SoundType.TILE_UP);
                    currentState = currentState.GetNextEnumValue();
                }
            }
        }
        public void TileDroppedOn(Tile tile)
        {
            if (currentState == State.DROP)
            {
                // Same predicate the container uses to set CorrectDropBounds, so the accepted tile
                // and the release check agree.
                var tileToMove = grid.Tiles.FirstOrDefault(t => !t.IsLocked && t.IsOnSolutionPath && t.SolvedLetter == "E");
                if (tile == tileToMove)
                {
                    grid.TileDroppedOn(tile);
                    SoundController.Play(SoundController.SoundType.TILE_DOWN);
                    currentState = currentState.GetNextEnumValue();
                }
            }
        }

        public string GetExplanationText()
        {
            return GetExplanationForState();
        }

        public string GetActionText()
        {
            return currentState == State.FINISH ? "tap to play!" : "next";
        }

        public bool GetActionVisibility()
        {
            var visibilities = new Dictionary<State, bool>
            {
                {State.START, true},
                {State.HOW_FORM_WORDS, true},
                {State.DRAG, false},
                {State.DROP, false},
                {State.WORDS_LOCK, true},
                {State.SHOW_PROGRESS_BAR, true},
                {State.PROGRESS_BAR_COMPLETION, true},
                {State.EXPLAIN_HINTS, true},
                {State.SHOW_HINTS, false},
                {State.USE_HINT, false},
                {State.FINISH, true}
            };
            return visibilities[currentState];
        }

        /// <summary>
        /// Handles the action button: in FINISH it closes the screen; otherwise it advances only
        /// where the button is visible, so DRAG, DROP, SHOW_HINTS and USE_HINT are left through
        /// their gestures.
        /// </summary>
        public void MoveNext()
        {
            if (currentState == State.FINISH)
            {
                ScreenController.RemoveScreen();
                return;
            }

            if (GetActionVisibility())
            {
                SoundController.Play(SoundController.SoundType.MENU_OPTION);
                currentState = currentState.GetNextEnumValue();
                if (currentState == State.SHOW_HINTS)
                {
                    // Flips the HUD hint button's highlight on entering SHOW_HINTS; the container
                    // does nothing when that view is missing.
                    container.ToggleUseHintHighlight();
                }
            }
        }

        public void GoBack()
        {
            ScreenController.RemoveScreen();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            currentPulseTime += (int)gameTime.ElapsedGameTime.TotalMilliseconds;
            // Keeps the position within one pulse; at 1400 ms, a 200 ms frame wraps it to 100.
            currentPulseTime %= FINGER_PULSE_TIME;

            // The win effects run once, because hasNotifyFinished guards them.
            if (grid.IsSolved && !hasNotifyFinished)
            {
                container.ToggleUnsolvableTileVisibilities(false);
                container.AnimateFinish();
                SoundController.Play(SoundController.SoundType.GAME_WON);
                hasNotifyFinished = true;
            }

            // Each frame, solved words have their tiles locked. Particles and sounds fire once per
            // word through IsSolveNotified, and the two extra sounds are skipped when the word
            // completes the grid, where the win effects play instead.
            foreach (var word in grid.Words)
            {
                if (word.IsSolved)
                {
                    foreach (var tile in word.Tiles)
                    {
                        tile.IsLocked = true;
                    }
                    if (!word.IsSolveNotified)
                    {
                        word.IsSolveNotified = true;
                        if (!word.HasBeenSolved)
                        {
                            word.HasBeenSolved = true;
                        }
                        foreach (var tile in word.Tiles)
                        {
                            container.CreateLetterParticles(tile);
                        }

                        if (!grid.IsSolved)
                        {
                            SoundController.Play(SoundController.SoundType.SPECIAL_POWER);
                            SoundController.Play(SoundController.SoundType.CHEER);
                        }
                    }
                }
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            base.Draw(gameTime, spriteBatch);

            // Draws the held tile's letter centred on the press position while a tile is held.
            if (grid.CurrentHeld != null && prevPosition != Vector2.Zero)
            {
                var font = AssetController.Debug;
                var measure = font.MeasureString(grid.CurrentHeld.CurrentLetter);
                spriteBatch.DrawString(font, grid.CurrentHeld.CurrentLetter,
                    new Vector2(prevPosition.X - measure.X / 2, prevPosition.Y - measure.Y / 2),
                    ColourUtils.GetColour(ColourUtils.ColourType.ACCENT));
            }

            var fingerPosition = GetFingerPosition();
            if (fingerPosition == Vector2.Zero)
            {
                fingerPosition = container.GetActionPosition();
            }

            // The finger shrinks from a quarter to a sixth of the smaller side and grows back. For
            // 600x900 bounds, size is 150 and startingSize 100; at 375 ms percent is |375-750|/750
            // = 0.5, so pulseSize is 125, and at 750 ms it is 100.
            var size = Math.Min(Bounds.Width / 4, Bounds.Height / 4);
            var startingSize = Math.Min(Bounds.Width / 6, Bounds.Height / 6);
            var increase = (size - startingSize);
            var percent = Math.Abs(currentPulseTime - FINGER_PULSE_TIME / 2) / (FINGER_PULSE_TIME / 2f);
            var pulseSize = startingSize + (int)(percent * increase);
            // In SHOW_HINTS the sprite is turned by pi and shifted so its centre sits half a size
            // above the hint button's top centre; other states tilt it by minus a quarter pi.
            if (currentState == State.SHOW_HINTS)
            {
                fingerPosition.X -= pulseSize / 2;
                fingerPosition.Y -= pulseSize;
            }
            var scale = new Vector2(pulseSize / (float)AssetController.Finger.Width, pulseSize / (float)AssetController.Finger.Height);
            // The origin is the texture centre, so adding half the pulse size puts the sprite's
            // centre half a size right and below fingerPosition.
            spriteBatch.Draw(AssetController.Finger, new Vector2((int)fingerPosition.X + pulseSize / 2, (int)fingerPosition.Y + pulseSize / 2),
                AssetController.Finger.Bounds, Color.White, 
                currentState == State.SHOW_HINTS ? (float)Math.PI : -(float)Math.PI / 4,
                new Vector2(AssetController.Finger.Width / 2, AssetController.Finger.Height / 2), scale, SpriteEffects.None, 0f);
        }
    }
}

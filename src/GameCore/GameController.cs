/*
 * Runs one puzzle level. It builds the board, the info strip and, when the theme changes, a
 * banner; it sends tile pick-up and drop events into the level's grid and answers with particles,
 * sounds, saves and player rewards. Update adds up level time and, on the first frame the grid is
 * solved, saves, unlocks the next level and pushes the results screen and possibly a rating popup.
 * An idle countdown turns on a pulsing "stuck?" reminder that Draw shows above the reveal-tile
 * button until a tile change or a mode toggle resets it. Reveal mode charges SolveTileCost for
 * each revealed tile.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System.Collections.Generic;
using System.Linq;
using WordSlide.Analytics;
using WordSlide.Animation.Interpolators;
using WordSlide.Content;
using WordSlide.Data;
using WordSlide.Hud;
using WordSlide.LevelOver;
using WordSlide.LevelSelection;
using WordSlide.Particles;
using WordSlide.Popup;
using WordSlide.Screen;
using WordSlide.Sound;
using WordSlide.Store;
using WordSlide.Utils;

namespace WordSlide.GameCore
{
  internal class GameController : ControllerBase, IGameController, IHudController
  {
    /// <summary>
    /// Milliseconds of game time with no tile change before the reminder appears.
    /// </summary>
    private const int MILLIS_BEFORE_HINT_REMIND = 30000;
    /// <summary>
    /// Length in milliseconds of one fade-in and fade-out cycle of the reminder.
    /// </summary>
    private const int HINT_REMIND_PULSE_TIME = 3000;
    private readonly Level level;
    public bool IsInSolveLetterMode { get; set; }
    public int SolveTileCost { get; set; } = 1;
    /// <summary>
    /// Full screen width, starting below the progress bar; the height is the screen height minus
    /// the HUD's TOTAL_HEIGHT share of it, minus the progress bar height.
    /// </summary>
    public override Rectangle Bounds { get; set; } = new Rectangle(0, ScreenBase.ProgressController.Bounds.Bottom, (int) GameRoot.Instance.ScreenSize.X, (int)(GameRoot.Instance.ScreenSize.Y-GameRoot.Instance.ScreenSize.Y*HudController.TOTAL_HEIGHT-ScreenBase.ProgressController.Bounds.Height));

    private Grid grid
    {
      get { return level.Grid; }
    }

    private GameViewContainer gameContainer
    {
      get { return ViewContainers.OfType<GameViewContainer>().FirstOrDefault(); }
    }

    private InfoViewContainer infoContainer
    {
      get { return ViewContainers.OfType<InfoViewContainer>().FirstOrDefault(); }
    }

    private NewThemeViewContainer newThemeContainer
    {
      get { return ViewContainers.OfType<NewThemeViewContainer>().FirstOrDefault(); }
    }

    /// <summary>
    /// Uses First, so it throws if the HUD holds no HudSolveLetterView; GameScreen.InitialiseHud
    /// adds one.
    /// </summary>
    private HudSolveLetterView solveLetterView
    {
      get { return ScreenController.HudController.HudContainer.AllComponents.OfType<HudSolveLetterView>().First(); }
    }

    /// <summary>
    /// Point where the current touch was pressed; Vector2.Zero means no touch, and Draw treats it
    /// that way.
    /// </summary>
    private Vector2 prevPosition;
    /// <summary>
    /// Makes the completion handling in Update run only once.
    /// </summary>
    private bool hasNotifyFinished;


    private int millisUntilHintRemind = MILLIS_BEFORE_HINT_REMIND;
    /// <summary>
    /// While true, the idle countdown is paused and Draw shows the reminder.
    /// </summary>
    private bool isRemindHintMode;
    private int remindPulseTime;


    internal GameController(Level level)
    {
      this.level = level;

      // A level that is already solved is reset, so entering it starts a fresh puzzle.
      if (level.Grid.IsSolved)
        level.Reset();

      // Clears any highlight flags stored on the tiles, so no tile starts marked as a reveal
      // target.
      foreach (Tile tile in level.Grid.Tiles)
        tile.IsHighlighted = false;

      ViewContainers.Add(new GameViewContainer(this, level));
      ViewContainers.Add(new InfoViewContainer());

      // The theme banner is added only when a previous level exists and its type differs; with no
      // previous level there is no banner.
      Level previousLevel = GameRoot.Instance.Db.GetPreviousLevel(level);
      if (previousLevel != null && previousLevel.LevelType != level.LevelType)
        ViewContainers.Add(new NewThemeViewContainer(this, level.LevelType));
    }

    private void RemindHints(GameTime gameTime, SpriteBatch spriteBatch)
    {
      // The pulse clock wraps every HINT_REMIND_PULSE_TIME ms, so the fade repeats for as long as
      // reminder mode lasts.
      remindPulseTime += (int) gameTime.ElapsedGameTime.TotalMilliseconds;
      remindPulseTime %= HINT_REMIND_PULSE_TIME;

      HudSolveLetterView solveView =
        ScreenController.HudController.HudContainer.AllComponents.OfType<HudSolveLetterView>().First();

      float pulseProgress = (float) remindPulseTime / HINT_REMIND_PULSE_TIME;

      // Alpha follows 4p(1-p): it is 0 at the start and end of a cycle and 255 at the midpoint.
      // Example: 750 ms gives p=0.25, 4*0.25*0.75=0.75, alpha 191.
      int alpha = (int) ((-4 * pulseProgress * pulseProgress + 4 * pulseProgress) * 255);
      int width = solveView.Bounds.Width;
      int height = Bounds.Height / 10;
      // The strip sits directly above the reveal button, at the same width and one tenth of this
      // controller's height; it is split 40/60 between the finger icon and the text.
      Rectangle bounds = new Rectangle(solveView.Bounds.Left, solveView.Bounds.Top - height, width, height);
      int iconWidth = (int) (bounds.Width * 0.4f);
      int titleWidth = (int) (bounds.Width * 0.6f);
      Color colour = ColourUtils.GetColour(ColourUtils.ColourType.BACKGROUND_ITEM);
      Rectangle iconBounds = new Rectangle(bounds.Left, bounds.Top, iconWidth, bounds.Height);
      Rectangle titleBounds = new Rectangle(iconBounds.Right, bounds.Top, titleWidth, bounds.Height);
      // The finger image is drawn rotated by Pi, a half turn.
      DrawingUtils.DrawScaledImage(spriteBatch, AssetController.Finger, Color.FromNonPremultiplied(255, 255, 255, alpha), iconBounds, MathHelper.Pi);
      DrawingUtils.DrawTextInBox(spriteBatch, AssetController.Debug, titleBounds, "stuck?", Color.FromNonPremultiplied(colour.R, colour.G, colour.B, alpha), DrawingUtils.Alignment.LEFT, 0.7f);
    }

    private void TileAffected(Tile tile)
    {
      // Any tile change restarts the idle countdown and ends the reminder.
      millisUntilHintRemind = MILLIS_BEFORE_HINT_REMIND;
      remindPulseTime = 0;
      isRemindHintMode = false;
      foreach (Word word in grid.Words)
      {
        if (word.IsSolved)
        {
          // Locks every tile of each solved word, so later pick-ups and drops on them only produce
          // "locked!" particles.
          foreach (Tile wordTile in word.Tiles)
            wordTile.IsLocked = true;


          // IsSolveNotified makes the effects run once per word. HasBeenSolved separately gates
          // the word counter and the star particle, so a word that was already counted is not
          // counted again.
          if (!word.IsSolveNotified)
          {
            word.IsSolveNotified = true;

            if (!word.HasBeenSolved)
            {
              word.HasBeenSolved = true;
              GameRoot.Instance.Player.IncrementWordCount();

              // When this move completes the whole grid, the star, the letter particles and the
              // sounds are skipped, leaving the celebration to the game-won handling in Update.
              if (!grid.IsSolved)
                gameContainer.CreateStarParticles(tile);
            }

            // This check runs for each newly notified word, and it adds one hint whenever the
            // player's word count reports completion.
            if (GameRoot.Instance.Player.IsWordCountCompleted)
              GameRoot.Instance.Player.IncreaseHints(1);

            if (!grid.IsSolved)
            {
              foreach (Tile wordTile in word.Tiles)
                gameContainer.CreateLetterParticles(wordTile);
              SoundController.Play(SoundController.SoundType.SPECIAL_POWER);
              SoundController.Play(SoundController.SoundType.CHEER);
            }
          }
        }
      }
    }

    internal override void GeneratePortraitGraphics()
    {
      // Splits Bounds 90/10 between the board and the info strip. Example: a height of 1000 gives
      // a board of 900 and a strip of 100 below it; the banner covers the whole area.
      int gameHeight = (int) (Bounds.Height*0.9f);
      int infoHeight = (int) (Bounds.Height*0.1f);

      Rectangle gameBounds = new Rectangle(Bounds.Left, Bounds.Top, Bounds.Width, gameHeight);
      Rectangle infoBounds = new Rectangle(Bounds.Left, gameBounds.Bottom, Bounds.Width, infoHeight);

      gameContainer.SetOriginalBounds(gameBounds);
      infoContainer.SetOriginalBounds(infoBounds);

      if (newThemeContainer != null)
        newThemeContainer.SetOriginalBounds(Bounds);

      base.GeneratePortraitGraphics();
    }

    /// <summary>
    /// When this screen comes back on top, reveal mode is switched off, which also removes the info
    /// view; otherwise the info view is removed directly.
    /// </summary>
    internal override void BecameTop()
    {
      base.BecameTop();
      if (IsInSolveLetterMode)
        ToggleSolveLetterMode();
      else
        infoContainer.RemoveInfoView();
    }

    public override void HandleInput(TouchLocation touchLocation)
    {
      base.HandleInput(touchLocation);

      // The press position is kept for drawing the dragged letter. Release clears it and takes the
      // held flag off the grid's held tile.
      if (touchLocation.State == TouchLocationState.Pressed)
        prevPosition = touchLocation.Position;
      if (touchLocation.State == TouchLocationState.Released)
      {
        prevPosition = Vector2.Zero;
        if (grid.CurrentHeld != null)
          grid.CurrentHeld.IsHeld = false;
      }
    }

    public void TilePickedUp(Tile tile)
    {
      // Once the grid is solved, all tile input is ignored.
      if (grid.IsSolved) return;

      if (tile.IsLocked)
      {
        gameContainer.CreateLockedParticles(tile);
        return;
      }

      // In reveal mode, the charge, the hint count, the particles and the reminder reset happen
      // only after the player can pay and grid.SolveTile accepts the tile; either failure returns
      // without picking the tile up.
      if (IsInSolveLetterMode)
      {
        if (!GameRoot.Instance.Player.HasEnough(SolveTileCost)) return;
        if (!grid.SolveTile(tile)) return;

        GameRoot.Instance.Player.SpendAmount(SolveTileCost);
        level.HintsUsed++;
        gameContainer.CreateLetterParticles(tile);
        TileAffected(tile);


        SoundController.Play(SoundController.SoundType.SPECIAL_POWER);

        // Reveal mode ends as soon as the grid is solved or the balance can no longer cover
        // another reveal.
        if (grid.IsSolved || !GameRoot.Instance.Player.HasEnough(SolveTileCost))
          ToggleSolveLetterMode();
      }

      // Reached in normal play and after a successful reveal, so a revealed tile is also picked
      // up.
      if (grid.TilePickedUp(tile))
        SoundController.Play(SoundController.SoundType.TILE_UP);
    }

    public void TileDroppedOn(Tile tile)
    {
      if (grid.IsSolved) return;

      // The locked check applies only while a tile is held; dropping with nothing held goes
      // straight to the grid.
      if (grid.CurrentHeld != null && tile.IsLocked)
      {
        gameContainer.CreateLockedParticles(tile);
        return;
      }

      // Computed before grid.TileDroppedOn runs. Dropping a tile back on itself skips the word
      // checks and the reminder reset, but it still plays the sound and saves.
      bool isSameTile = tile == grid.CurrentHeld;

      if (grid.TileDroppedOn(tile))
      {
        if (!isSameTile)
          TileAffected(tile);

        SoundController.Play(SoundController.SoundType.TILE_DOWN);
        level.Save();
      }
    }

    public void DismissNewTheme()
    {
      newThemeContainer.AnimateOut();
    }

    public void ToggleSolveLetterMode()
    {
      millisUntilHintRemind = MILLIS_BEFORE_HINT_REMIND;
      remindPulseTime = 0;
      isRemindHintMode = false;
      // The reminder resets even when the puzzle is solved; a solved puzzle can only leave reveal
      // mode.
      if (grid.IsSolved && !IsInSolveLetterMode) return;

      // Trying to enter reveal mode without enough funds opens the store and leaves the mode off.
      if (!IsInSolveLetterMode && !GameRoot.Instance.Player.HasEnough(SolveTileCost))
      {
        ScreenController.AddScreen(new StoreScreen());
        return;
      }

      IsInSolveLetterMode = !IsInSolveLetterMode;
      // While reveal mode is on, tiles off the solution path are hidden and the unlocked tiles on
      // it are highlighted; leaving the mode reverses both.
      gameContainer.ToggleUnsolvableTileVisibilities(!IsInSolveLetterMode);
      gameContainer.ToggleSolvableHighlight(IsInSolveLetterMode);
      if (IsInSolveLetterMode)
        infoContainer.AddInfoView("tap a tile to reveal answer");
      else
        infoContainer.RemoveInfoView();
    }

    public void GoBack()
    {
      ScreenController.RemoveGameScreens();
      // Removes every game screen, then opens level selection for this level's type and grid size
      // (height, then width).
      ScreenController.AddScreen(new LevelSelectionScreen(level.LevelType, level.Grid.Height, level.Grid.Width));
    }

    public override void Update(GameTime gameTime)
    {
      base.Update(gameTime);

      // The HUD button's active state copies the mode every frame, so toggles from any source show
      // up.
      solveLetterView.IsActive = IsInSolveLetterMode;


      level.SecondsInLevel += (float) gameTime.ElapsedGameTime.TotalSeconds;

      if (grid.IsSolved && !hasNotifyFinished)
      {
        // Hides the tiles off the solution path, then saves and unlocks the next level before the
        // results screen is pushed.
        gameContainer.ToggleUnsolvableTileVisibilities(false);
        SoundController.Play(SoundController.SoundType.GAME_WON);
        hasNotifyFinished = true;
        level.Save();
        GameRoot.Instance.Db.UnlockNext(level);
        GameRoot.Instance.Player.IncrementLevelsFinished();
        ScreenController.AddScreen(new LevelOverScreen(level, (int) level.SecondsInLevel));

        // The popup is added after LevelOverScreen, so it sits above it. Each button stores the
        // answer, logs it and removes the top screen.
        if (GameRoot.Instance.Player.ShouldAskRating)
        {
          List<PopupButton> buttons = new List<PopupButton>()
          {
            new PopupButton("never", () =>
            {
              GameRoot.Instance.Player.SetRatingStatus(Player.RatingType.NEVER);
              AnalyticsController.RatingAnswer(Player.RatingType.NEVER);
              ScreenController.RemoveScreen();
            }),
            new PopupButton("later", () =>
            {
              GameRoot.Instance.Player.SetRatingStatus(Player.RatingType.LATER);
              AnalyticsController.RatingAnswer(Player.RatingType.LATER);
              ScreenController.RemoveScreen();
            }),
            new PopupButton("rate", () =>
            {
              GameRoot.Instance.Player.SetRatingStatus(Player.RatingType.RATED);
              GameRoot.Instance.Platform.OpenRating();
              AnalyticsController.RatingAnswer(Player.RatingType.RATED);
              ScreenController.RemoveScreen();
            }),
          };
          ScreenController.AddScreen(new PopupScreen("enjoying wordslide?", "please let us know what you think!", buttons));
        }
      }



      // Elapsed time is cut to whole milliseconds. At 60 fps each frame counts as 16 ms, so the
      // reminder starts after 1875 frames, about 31 seconds.
      if (!isRemindHintMode)
        millisUntilHintRemind -= (int) gameTime.ElapsedGameTime.TotalMilliseconds;

      if (millisUntilHintRemind <= 0)
      {
        // The timer is refilled at once, but reminder mode stays on until TileAffected or
        // ToggleSolveLetterMode clears it.
        millisUntilHintRemind = MILLIS_BEFORE_HINT_REMIND;
        isRemindHintMode = true;
      }
    }

    public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
    {
      base.Draw(gameTime, spriteBatch);

      // While a tile is held and a touch is down, the tile's letter is drawn centred on
      // prevPosition.
      if (grid.CurrentHeld != null && prevPosition != Vector2.Zero)
      {
        SpriteFont font = AssetController.Debug;
        Vector2 size = font.MeasureString(grid.CurrentHeld.CurrentLetter);
        spriteBatch.DrawString(font, grid.CurrentHeld.CurrentLetter,
          new Vector2(prevPosition.X - size.X/2f, prevPosition.Y - size.Y/2f),
          ColourUtils.GetColour(ColourUtils.ColourType.ACCENT));
      }

      if (isRemindHintMode)
      {
        RemindHints(gameTime, spriteBatch);
      }

    }
  }
}

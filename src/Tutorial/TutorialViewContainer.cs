/*
 * Lays out and runs the tutorial screen's views: an explanation line on top, a board of tile views
 * in the middle and an action button below, all sized from the container's Bounds. The controller
 * calls into it to find tile and button positions, toggle hint-mode visuals and spawn particles.
 * The two view classes read their text and button visibility from the controller each frame. The
 * action view forwards taps to MoveNext. CorrectDropBounds, set during layout, lets the controller
 * test where a dragged tile was released.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WordSlide.Animation;
using WordSlide.Animation.Animations;
using WordSlide.Animation.Interpolators;
using WordSlide.Content;
using WordSlide.GameCore;
using WordSlide.Particles;
using WordSlide.Screen;
using WordSlide.Utils;
using static WordSlide.Utils.RandomUtils;

namespace WordSlide.Tutorial
{
    internal class TutorialViewContainer : ViewContainerBase
    {
        private readonly Level level;
        /// <summary>
        /// Slot the tutorial 'E' must be dropped into; it stays an empty rectangle until
        /// GeneratePortraitGraphics has run.
        /// </summary>
        internal Rectangle CorrectDropBounds;
        private TutorialExplanationView explanationView => Positionables.OfType<TutorialExplanationView>().First();
        private TutorialActionView actionView => Positionables.OfType<TutorialActionView>().First();
        private List<TileView> tileViews => Positionables.OfType<TileView>().ToList();
        /// <summary>
        /// Fixed text used to compute one scale for every explanation, so all steps share a text
        /// size whatever their own length.
        /// </summary>
        private readonly string longest;

        private HudSolveLetterView solveView => ScreenController.HudController.HudContainer.AllComponents.OfType<HudSolveLetterView>().FirstOrDefault();

        internal TutorialViewContainer(ITutorialController controller, IGameController gameController, Level level)
        {
            Padding = new DrawingUtils.Padding(.1f, 0);
            this.level = level;
            longest = "WORDS LOCK WHEN THEY ARE CORRECT";

            // The First-based lookups above need exactly these two views present.
            Positionables.Add(new TutorialExplanationView(controller));
            Positionables.Add(new TutorialActionView(controller));

            foreach (var tile in level.Grid.Tiles)
            {
                Positionables.Add(new TileView(gameController, tile));
            }
        }

        internal Vector2 GetActionPosition()
        {
            return actionView.Bounds.Center.ToVector2();
        }

        /// <summary>
        /// Rectangle.Empty when the tile is null or has no view.
        /// </summary>
        internal Rectangle GetBoundsOfTile(Tile tile)
        {
            return tileViews.FirstOrDefault(tileView => tileView.Tile == tile)?.Bounds ?? Rectangle.Empty;
        }

        internal void ToggleUseHintHighlight()
        {
            if (solveView == null)
            {
                return;
            }
            solveView.HasHighlight = !solveView.HasHighlight;
        }

        /// <summary>
        /// Spawns five particles showing the tile's letter at random points inside its view; First
        /// throws if the tile has no view.
        /// </summary>
        internal void CreateLetterParticles(Tile tile, int delay = 0)
        {
            var bounds = tileViews.First(tv => tv.Tile == tile).Bounds;
            for (var i = 0; i < 5; i++)
            {
                var startPoint = new Vector2(Rand.Next(bounds.Left, bounds.Right), Rand.Next(bounds.Top, bounds.Bottom));
                ParticleController.AddParticle(new LetterParticle(tile.CurrentLetter, startPoint, 1500, delay));
            }
        }

        /// <summary>
        /// Spawns 100 confetti particles at random points in the container, with a delay argument
        /// of 25 times the index, from 0 up to 2475.
        /// </summary>
        internal void AnimateFinish()
        {
            for (var i = 0; i < 100; i++)
            {
                ParticleController.AddParticle(
                    new ConfettiParticle(new Vector2(Rand.Next(Bounds.Left, Bounds.Right), Rand.Next(Bounds.Top, Bounds.Bottom)), 1500, i * 25));
            }
        }

        /// <summary>
        /// Only tiles off the solution path are animated in or out.
        /// </summary>
        internal void ToggleUnsolvableTileVisibilities(bool isVisible)
        {
            foreach (var tileView in tileViews.Where(tv => !tv.Tile.IsOnSolutionPath))
            {
                if (isVisible)
                {
                    tileView.AnimateIn();
                }
                else
                {
                    tileView.AnimateOut();
                }
            }
        }

        /// <summary>
        /// Highlights only unlocked tiles on the solution path; the USE_HINT finger target is the
        /// first highlighted tile.
        /// </summary>
        internal void ToggleSolvableHighlight(bool isHighlighted)
        {
            foreach (var tileView in tileViews.Where(tv => tv.Tile.IsOnSolutionPath && !tv.Tile.IsLocked))
            {
                tileView.Tile.IsHighlighted = isHighlighted;
            }
        }

        /// <summary>
        /// Height splits as 10% explanation, 80% board and 10% button; the button is four times its
        /// height wide and centred horizontally.
        /// </summary>
        internal override void GeneratePortraitGraphics()
        {
            var explanationHeight = (int)(Bounds.Height * .1f);
            var boardHeight = (int)(Bounds.Height * .8f);
            var actionHeight = (int)(Bounds.Height * .1f);
            var actionWidth = actionHeight * 4;

            explanationView.SetOriginalBounds(new Rectangle(Bounds.Left, Bounds.Top, Bounds.Width, explanationHeight));

            var boardContainer = new Rectangle(Bounds.Left, explanationView.RealBounds.Bottom, Bounds.Width, boardHeight);

            actionView.SetOriginalBounds(new Rectangle(Bounds.Center.X - actionWidth / 2, boardContainer.Bottom, actionWidth, actionHeight));
            
            // Square tiles fit 80% of the board in both directions; a 500x800 board with a 5x5
            // grid gives min(80, 128) = 80, a 400-pixel grid centred on the board.
            var tileWidth = (int)Math.Min(boardContainer.Width * .8f / level.Grid.Width, boardContainer.Height * .8f / level.Grid.Height);
            var totalWidth = level.Grid.Width * tileWidth;
            var totalHeight = level.Grid.Height * tileWidth;

            foreach (var tileView in tileViews)
            {
                var tile = tileView.Tile;
                var bounds = new Rectangle(boardContainer.Center.X - totalWidth / 2 + tile.Column * tileWidth, boardContainer.Center.Y - totalHeight / 2 + tile.Row * tileWidth, tileWidth, tileWidth);
                tileView.SetOriginalBounds(bounds);

                // Same predicate TileDroppedOn uses to pick the accepted target tile.
                if (!tile.IsLocked && tile.IsOnSolutionPath && tile.SolvedLetter == "E")
                {
                    CorrectDropBounds = bounds;
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // Recomputed each frame so the scale follows any change in the explanation view's
            // bounds.
            var textScale = DrawingUtils.GetTextFitScale(AssetController.Debug, longest, explanationView.Bounds, 1f);
            explanationView.Scale = textScale;
        }
    }

    /// <summary>
    /// Action button drawn only while the controller reports it visible; taps always reach
    /// MoveNext, which applies its own visibility check.
    /// </summary>
    internal class TutorialActionView : ViewBase
    {
        private readonly ITutorialController controller;
        internal TutorialActionView(ITutorialController controller)
        {
            Padding = new DrawingUtils.Padding(0, .2f);
            this.controller = controller;
        }

        internal override void ViewTouched()
        {
            base.ViewTouched();
            controller.MoveNext();
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (controller.GetActionVisibility())
            {
                spriteBatch.Draw(AssetController.Button, Bounds,
                    ColourUtils.GetColour(ColourUtils.ColourType.ACCENT));
                DrawText(spriteBatch, AssetController.Debug, controller.GetActionText(),
                    ColourUtils.GetColour(ColourUtils.ColourType.ACCENT_TEXT), DrawingUtils.Alignment.CENTRE, .7f);
            }
        }
    }

    /// <summary>
    /// Explanation line that slides in from the left whenever the controller's text changes after
    /// the first frame.
    /// </summary>
    internal class TutorialExplanationView : ViewBase
    {
        private readonly ITutorialController controller;
        internal float Scale = 1f;
        private string previousText = "";

        internal TutorialExplanationView(ITutorialController controller)
        {
            Padding = new DrawingUtils.Padding(.05f);
            this.controller = controller;
        }

        public override void AnimateIn()
        {
            base.AnimateIn();
            AnimationController.AddAnimation(new SlideInLeftAnimation(this, OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.SHORT, null));
        }

        public override void AnimateOut()
        {
            base.AnimateOut();
            AnimationController.AddAnimation(new SlideOutLeftAnimation(this, new AccelerateInterpolator(), AnimationBase.DurationType.SHORT, 0f));
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // previousText is empty only before the first Update, so the initial text does not
            // trigger the slide-in.
            if (controller.GetExplanationText() != previousText && previousText != "")
            {
                AnimateIn();
            }
            previousText = controller.GetExplanationText();
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            var font = AssetController.Debug;
            var text = controller.GetExplanationText().ToUpper();
            // The same Scale is used for the origin and for drawing, so the centring matches the
            // drawn size.
            var origin = DrawingUtils.GetTextOrigin(font, text, Bounds, DrawingUtils.Alignment.CENTRE, Scale);
            spriteBatch.DrawString(font, text, origin, ColourUtils.GetColour(ColourUtils.ColourType.BACKGROUND_ITEM), 0, Vector2.Zero, Scale, SpriteEffects.None, 0f);

        }
    }
}

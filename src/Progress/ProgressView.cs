/*
 * Draws the free hint progress bar and animates its fill. Each update reads the player's progress
 * into a target width. Draw waits 1000 ms and then grows the fill to the target over 300 ms. Once
 * the fill has caught up, a completed word count is reset, and a burst of hint particles plus one
 * particle flying to the HUD hint counter are sent out.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using WordSlide.Utils;
using WordSlide.Animation;
using WordSlide.Animation.Animations;
using WordSlide.Animation.Interpolators;
using WordSlide.Content;
using WordSlide.Data;
using WordSlide.Particles;
using WordSlide.Screen;

namespace WordSlide.Progress
{
    class ProgressView : ViewBase
    {
        private readonly IProgressController controller;

        /// <summary>
        /// Screen positions of the old and target ends of the fill, at the bar's vertical centre.
        /// </summary>
        internal Vector2 StartPoint => new Vector2(Bounds.Left + prevProgressWidth, Bounds.Center.Y);
        internal Vector2 EndPoint => new Vector2(Bounds.Left + desiredProgressWidth, Bounds.Center.Y);

        private int prevProgressWidth;
        private int desiredProgressWidth;

        private const int BASE_TIME_GROWING = -1000;
        /// <summary>
        /// Starts negative so that growth begins only after 1000 ms of elapsed time following a
        /// target change.
        /// </summary>
        private int timeGrowing = BASE_TIME_GROWING;
        private bool isAnimatingGrowth => timeGrowing != 0;
        private const int GROW_TIME = 300;

        private const float BAR_HEIGHT_RATIO = 0.3f;

        private Rectangle newHintBounds;

        internal ProgressView(IProgressController controller)
        {
            this.controller = controller;

            // Both widths start equal, so there is no growth at first.
            prevProgressWidth = desiredProgressWidth = (int)(Bounds.Width * controller.GetProgress());
        }

        private int GetProgressWidth()
        {
            // Negative time counts as 0, and the fraction is capped at 1: an old width of 100, a
            // target of 160 and 150 ms give 100 + 0.5 × 60 = 130. The difference is taken as
            // absolute, so the fill only grows.
            return prevProgressWidth + (int)(Math.Min(Math.Max(timeGrowing, 0) / (float)GROW_TIME, 1) * (Math.Abs(prevProgressWidth - desiredProgressWidth)));
        }

        private void AnimateComplete()
        {
            // Sends 128 particles with delays from 0 to 1016 ms in 8 ms steps; they start from
            // newHintBounds as stored by the previous Draw.
            for (int i = 0 ; i < 128 ; i++)
            {
                ParticleController.AddParticle(new BurstParticle(newHintBounds.Center.ToVector2(), 750, ColourUtils.GetColour(ColourUtils.ColourType.ACCENT), i * 8) { Texture = AssetController.Hint });
            }
            ParticleController.AddParticle(new TowardsParticle(AssetController.Hint, newHintBounds.Center.ToVector2(), ScreenController.HudController.HintCountIconBounds.Center.ToVector2(), 2000, ColourUtils.GetColour(ColourUtils.ColourType.ACCENT), 0));
        }

        private void DrawSeperators(SpriteBatch spriteBatch)
        {
            // The lines split the bar into one equal step per word towards the free hint.
            for (int i = 1 ; i < Player.WORD_COUNT_BEFORE_FREE_HINT ; i++)
            {
                // For a count of 4 and a 400 px bar, the lines fall 100, 200 and 300 px from the
                // left.
                int xPos = Bounds.Left + (int)(i * ((float)Bounds.Width / Player.WORD_COUNT_BEFORE_FREE_HINT));
                int height = (int)(Bounds.Height * BAR_HEIGHT_RATIO);
                int top = Bounds.Center.Y - height / 2;
                DrawingUtils.DrawLine(spriteBatch, new Vector2(xPos, top), new Vector2(xPos, top + height), ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY), 2);
            }
        }

        internal void UpdateDesiredWidth()
        {
            desiredProgressWidth = (int)(Bounds.Width * controller.GetProgress());
        }

        public override void AnimateIn()
        {
            base.AnimateIn();
            AnimationController.AddAnimation(new SlideInDownAnimation(this, OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.SHORT));
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // Reading progress every frame keeps the target current even when UpdateProgress is
            // not called.
            UpdateDesiredWidth();
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            int dynamicProgressWidth = GetProgressWidth();
            int barHeight = (int)(Bounds.Height * BAR_HEIGHT_RATIO);

            // A target below the old width has already been passed, so the fill snaps down. At
            // rest this branch runs every frame and holds the timer at its base value.
            if (dynamicProgressWidth >= desiredProgressWidth)
            {
                prevProgressWidth = desiredProgressWidth;
                timeGrowing = BASE_TIME_GROWING;
                // The completion check runs only once the fill has caught up, so the burst follows
                // the bar filling.
                if (GameRoot.Instance.Player.IsWordCountCompleted)
                {
                    GameRoot.Instance.Player.ResetWordCount();
                    AnimateComplete();
                }
            }
            else
            {
                timeGrowing += gameTime.ElapsedGameTime.Milliseconds;
            }

            Rectangle progressBackground = new Rectangle(Bounds.Left,
                                                         Bounds.Center.Y - barHeight / 2,
                                                         Bounds.Width,
                                                         barHeight);

            Rectangle progressForeground = new Rectangle(progressBackground.Left,
                                                         progressBackground.Top,
                                                         dynamicProgressWidth,
                                                         progressBackground.Height);

            spriteBatch.Draw(AssetController.Pixel, progressBackground, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_DARK));
            spriteBatch.Draw(AssetController.Pixel, progressForeground, ColourUtils.GetColour(ColourUtils.ColourType.ACCENT));
            DrawSeperators(spriteBatch);

            int hintSize = (int)(Bounds.Height * 0.75f);
            // The icon is 75% of the view height and centred on the right edge, so half of it sits
            // beyond the bar.
            newHintBounds = new Rectangle(Bounds.Right - hintSize / 2,
                                          Bounds.Center.Y - hintSize / 2,
                                          hintSize,
                                          hintSize);
            spriteBatch.Draw(AssetController.Hint, newHintBounds, ColourUtils.GetColour(ColourUtils.ColourType.ACCENT));
        }
    }
}

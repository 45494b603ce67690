/*
 * Builds and lays out the level-complete overlay: a random header, a completion line with level
 * number and time, the category image, and a row of buttons. Every level gets a back button. A
 * level that is not the last also gets a randomly chosen game promotion and a next button. Layout
 * stacks text, image and buttons in a block centred vertically at 80 percent of the height.
 * AnimateIn slides everything in and bursts confetti over the container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WordSlide.Animation;
using WordSlide.Animation.Animations;
using WordSlide.Animation.Interpolators;
using WordSlide.Analytics;
using WordSlide.Content;
using WordSlide.GameCore;
using WordSlide.Particles;
using WordSlide.Utils;

namespace WordSlide
{
    namespace LevelOver
    {
        internal class LevelOverViewContainer : ViewContainerBase
        {
            /// <summary>
            /// Null when the level is the last one, in which case it drops out of buttonViews.
            /// </summary>
            ViewBase otherGameView;

            List<LevelOverTextView> textViews { get { return Positionables.OfType<LevelOverTextView>().ToList(); } }
            LevelOverImageView imageView { get { return Positionables.OfType<LevelOverImageView>().First(); } }
            LevelOverBackView backView { get { return Positionables.OfType<LevelOverBackView>().First(); } }
            /// <summary>
            /// Uses FirstOrDefault because the next button exists only for levels before the last.
            /// The image and back views use First because the constructor always adds them.
            /// </summary>
            LevelOverNextView nextView { get { return Positionables.OfType<LevelOverNextView>().FirstOrDefault(); } }
            /// <summary>
            /// Order sets left-to-right placement: back, promotion, next. Null entries are removed,
            /// so the last level yields only the back button.
            /// </summary>
            List<ViewBase> buttonViews { get { return new List<ViewBase>() { backView, otherGameView, nextView }.Where(v => v != null).ToList(); } }

            internal LevelOverViewContainer(ILevelOverController controller, Level level, int seconds)
            {
                // One header is picked at random each time a container is built.
                List<string> headers = new List<string>() { "congratulations!", "you are a wizard!", "wow!", "well done!", "good stuff!" };

                Positionables.Add(new LevelOverTextView(RandomUtils.GetRandomElement(headers), 0.85f, DrawingUtils.Alignment.CENTRE));
                Positionables.Add(new LevelOverTextView(string.Format("you completed level {0} in {1}", level.Number, NumberUtils.SecondsToTimeString(seconds)), 0.5f, DrawingUtils.Alignment.TOP));
                Positionables.Add(new LevelOverImageView(level));
                Positionables.Add(new LevelOverBackView(controller));

                // Finishing the last level adds no promotion and no next button.
                if (!GameRoot.Instance.Db.IsLastLevel(level))
                {
                    // A coin toss picks one of the two promotion buttons.
                    if (RandomUtils.CoinToss())
                    {
                        otherGameView = new LevelOverGridditionView();
                    }
                    else
                    {
                        otherGameView = new LevelOverWordClusterView();
                    }

                    Positionables.Add(otherGameView);
                    Positionables.Add(new LevelOverNextView(controller));
                }
            }

            public override void AnimateIn()
            {
                base.AnimateIn();

                AnimationController.AddAnimation(new SlideInRightAnimation(this, OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.MEDIUM, null));

                // 100 confetti particles at random points inside Bounds. Rand.Next excludes the
                // upper bound, so x stays below Bounds.Right. The last argument grows by 25 per
                // particle, from 0 to 2475.
                for (int i = 0; i < 100; i++)
                {
                    ParticleController.AddParticle(new ConfettiParticle(new Vector2(RandomUtils.Rand.Next(Bounds.Left, Bounds.Right), RandomUtils.Rand.Next(Bounds.Top, Bounds.Bottom)), 1500, i * 25));
                }
            }

            internal override void GeneratePortraitGraphics()
            {
                // Example with 1080x1920 bounds. The block is 1536 high with 230 pixel buttons,
                // and it starts at y 960 - 768 = 192.
                int totalHeight = (int)(Bounds.Height * 0.8f);
                int buttonSize = (int)(totalHeight * 0.15f);

                Rectangle totalBounds = new Rectangle(Bounds.Left, Bounds.Center.Y - totalHeight / 2, Bounds.Width, totalHeight);
                // The text area height comes from the width, not the height. With width 1080 it is
                // 216.
                Rectangle textBounds = new Rectangle(totalBounds.Left, totalBounds.Top, totalBounds.Width, (int)(totalBounds.Width * 0.2f));

                // The constructor always adds two text views, so each gets half the text area, 108
                // in the example.
                int labelHeight = textBounds.Height / textViews.Count();
                
                for (int i = 0; i < textViews.Count(); i++)
                {
                    textViews[i].SetOriginalBounds(new Rectangle(textBounds.Left, textBounds.Top + i * labelHeight, textBounds.Width, labelHeight));
                }

                // The image takes half the block height below the text, 768 high from y 408 in the
                // example.
                imageView.SetOriginalBounds(new Rectangle(totalBounds.Left, textBounds.Bottom, totalBounds.Width, (int)(totalBounds.Height * 0.5f)));

                // The row is budgeted 3.5 button widths wide: one and a half for the promotion
                // plus one each for back and next. Example: 805 wide, starting at 540 - 402 = 138.
                int buttonRowWidth = (int)(buttonSize * 3.5f);
                int buttonLeft = totalBounds.Center.X - buttonRowWidth / 2;

                for (int i = 0; i < buttonViews.Count; i++)
                {
                    // With a 230 button size the promotion is 345 wide, so back, promotion and
                    // next fill the 805 row exactly. When only the back button exists it still
                    // starts at the row's left edge.
                    int width = buttonViews[i] == otherGameView ? (int)(buttonSize * 1.5f) : buttonSize;

                    buttonViews[i].SetOriginalBounds(new Rectangle(
                        buttonLeft,
                        imageView.RealBounds.Bottom,
                        width,
                        buttonSize));

                    // Each button starts where the previous one's OriginalBounds ended, so buttons
                    // touch without gaps.
                    buttonLeft = buttonViews[i].OriginalBounds.Right;
                }
            }

            public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
            {
                // The translucent fill is drawn before base.Draw so the child views appear over
                // it.
                spriteBatch.Draw(AssetController.Pixel, Bounds, ColourUtils.GetColour(ColourUtils.ColourType.TRANSLUCENT));

                base.Draw(gameTime, spriteBatch);
            }
        }
    }
}

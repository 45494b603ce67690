/*
 * A level-over button that promotes another game. It draws two stacked lines of text on an accent
 * button, slides in from the right, and on touch opens that game through the platform and logs the
 * visit. LevelOverViewContainer picks this view or the word-cluster view by coin toss, and only
 * when the finished level is not the last.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WordSlide.Animation;
using WordSlide.Animation.Animations;
using WordSlide.Animation.Interpolators;
using WordSlide.Analytics;
using WordSlide.Content;
using WordSlide.Store;
using WordSlide.Utils;
using static WordSlide.Utils.DrawingUtils;

namespace WordSlide
{
    namespace LevelOver
    {
        internal class LevelOverGridditionView : ViewBase
        {
            internal LevelOverGridditionView()
            {
                // A small padding ratio, applied to all sides through DrawingUtils.Padding.
                Padding = new DrawingUtils.Padding(0.02f);
            }

            public override void AnimateIn()
            {
                base.AnimateIn();

                // Slides in to its OriginalBounds, so layout must have set those bounds before
                // AnimateIn runs.
                AnimationController.AddAnimation(new SlideInRightAnimation(this, OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.MEDIUM, null));
            }

            internal override void ViewTouched()
            {
                base.ViewTouched();

                GameRoot.Instance.Platform.GoToGriddition();
                // The "LEVEL_OVER" tag separates this entry point from the HUD button's "HUD".
                AnalyticsController.WentToGriddition("LEVEL_OVER");
            }

            public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
            {
                spriteBatch.Draw(AssetController.Button, Bounds, ColourUtils.GetColour(ColourUtils.ColourType.ACCENT));

                // The button is split into a top 45 percent and a bottom 55 percent. For example,
                // a height of 100 gives 45 and 55.
                int topTextHeight = (int)(Bounds.Height * 0.45f);
                int gridditionTextHeight = Bounds.Height - topTextHeight;

                Rectangle topTextBounds = new Rectangle(Bounds.Left, Bounds.Top, Bounds.Width, topTextHeight);
                Rectangle gridditionTextBounds = new Rectangle(Bounds.Left, topTextBounds.Bottom, Bounds.Width, gridditionTextHeight);

                // The top line is bottom-aligned and the game name is top-aligned, so the two
                // lines meet at the split instead of floating apart.
                DrawText(spriteBatch, AssetController.Debug, topTextBounds, "play our new game", ColourUtils.GetColour(ColourUtils.ColourType.ACCENT_TEXT), Alignment.BOTTOM, 0.7f);
                DrawText(spriteBatch, AssetController.Debug, gridditionTextBounds, "griddition", ColourUtils.GetColour(ColourUtils.ColourType.ACCENT_TEXT), Alignment.TOP, 0.9f);
            }
        }
    }
}

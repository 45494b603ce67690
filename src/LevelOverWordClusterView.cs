/*
 * A level-over button that promotes another game with two stacked text lines on an accent button.
 * It slides in from the right. Touching it opens that game through the platform and logs the visit
 * with a "LEVEL_OVER" tag. The container shows it instead of the griddition button on roughly half
 * of the coin tosses, and only for levels before the last.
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
        internal class LevelOverWordClusterView : ViewBase
        {
            internal LevelOverWordClusterView()
            {
                // A small padding ratio of 0.02, applied through DrawingUtils.Padding, keeps the
                // button clear of its neighbours in the row.
                Padding = new DrawingUtils.Padding(0.02f);
            }

            public override void AnimateIn()
            {
                base.AnimateIn();

                // Slides to OriginalBounds, which the container's layout sets before animation.
                AnimationController.AddAnimation(new SlideInRightAnimation(this, OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.MEDIUM, null));
            }

            internal override void ViewTouched()
            {
                base.ViewTouched();

                GameRoot.Instance.Platform.GoToWordCluster();
                // The tag separates this entry point from the HUD button, which logs "HUD".
                AnalyticsController.WentToWordCluster("LEVEL_OVER");
            }

            public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
            {
                spriteBatch.Draw(AssetController.Button, Bounds, ColourUtils.GetColour(ColourUtils.ColourType.ACCENT));

                // A split of 45 to 55 percent. For example, a 230 high button gives a 103 high top
                // part and a 127 high bottom part after truncation.
                int topTextHeight = (int)(Bounds.Height * 0.45f);
                int wordClusterTextHeight = Bounds.Height - topTextHeight;

                Rectangle topTextBounds = new Rectangle(Bounds.Left, Bounds.Top, Bounds.Width, topTextHeight);
                Rectangle wordClusterTextBounds = new Rectangle(Bounds.Left, topTextBounds.Bottom, Bounds.Width, wordClusterTextHeight);

                // Bottom alignment above and top alignment below put both lines against the split
                // line, with the game name at the larger 0.9 ratio.
                DrawText(spriteBatch, AssetController.Debug, topTextBounds, "play our new game", ColourUtils.GetColour(ColourUtils.ColourType.ACCENT_TEXT), Alignment.BOTTOM, 0.7f);
                DrawText(spriteBatch, AssetController.Debug, wordClusterTextBounds, "word cluster", ColourUtils.GetColour(ColourUtils.ColourType.ACCENT_TEXT), Alignment.TOP, 0.9f);
            }
        }
    }
}

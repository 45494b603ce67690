/*
 * A level-over text line whose content, size ratio and alignment are fixed at construction. It is
 * drawn in the primary text colour within its bounds and slides in from the right.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WordSlide.Animation;
using WordSlide.Animation.Animations;
using WordSlide.Animation.Interpolators;
using WordSlide.Content;
using WordSlide.Utils;
using static WordSlide.Utils.DrawingUtils;

namespace WordSlide
{
    namespace LevelOver
    {
        internal class LevelOverTextView : ViewBase
        {
            readonly string text;
            readonly float sizeRatio;
            readonly Alignment alignment;

            /// <summary>
            /// sizeRatio scales the text within its bounds. The container uses 0.85 for the header
            /// and 0.5 for the completion line. Alignment is CENTRE for the header and TOP for the
            /// completion line.
            /// </summary>
            internal LevelOverTextView(string text, float sizeRatio, Alignment alignment)
            {
                this.text = text;
                this.sizeRatio = sizeRatio;
                this.alignment = alignment;
            }

            public override void AnimateIn()
            {
                base.AnimateIn();

                AnimationController.AddAnimation(new SlideInRightAnimation(this, OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.MEDIUM, null));
            }

            public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
            {
                // Text is drawn across the whole Bounds with the stored alignment, so the
                // container's layout decides where it lands.
                DrawText(spriteBatch, AssetController.Debug, text, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT), alignment, sizeRatio);
            }
        }
    }
}

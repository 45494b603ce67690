/*
 * Draws a tappable button with a next-level icon on the level-over overlay. It slides in from the
 * right like the back button. A touch is passed on to the controller's GoNext.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using WordSlide.Animation;
using WordSlide.Animation.Animations;
using WordSlide.Animation.Interpolators;
using WordSlide.Content;
using WordSlide.Utils;

namespace WordSlide.LevelOver
{
    class LevelOverNextView : ViewBase
    {
        private readonly ILevelOverController controller;

        internal LevelOverNextView(ILevelOverController controller) : base()
        {
            this.Padding = new DrawingUtils.Padding(0.02f);

            this.controller = controller;
        }

        public override void AnimateIn()
        {
            base.AnimateIn();

            AnimationController.AddAnimation(new SlideInRightAnimation(this, this.OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.MEDIUM));
        }

        internal override void ViewTouched()
        {
            base.ViewTouched();

            this.controller.GoNext();
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The icon square is half the shorter side: a 120x80 button gives a 40x40 icon,
            // centred on the button's centre point.
            int size = (int)(Math.Min(this.Bounds.Width, this.Bounds.Height) * 0.5f);

            // The button background is drawn before the icon so that the icon stays visible.
            spriteBatch.Draw(AssetController.Button, this.Bounds, ColourUtils.GetColour(ColourUtils.ColourType.ACCENT));
            spriteBatch.Draw(AssetController.NextLevel, new Rectangle(this.Bounds.Center.X - size / 2, this.Bounds.Center.Y - size / 2, size, size), ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT));
        }
    }
}

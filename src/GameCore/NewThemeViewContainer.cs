/*
 * Overlay for a new theme that dims the screen with a translucent fill. On top it stacks an info
 * view, an image view and a confirm view that receives the controller. The container slides in
 * from the right and out to the right, and each child is looked up by type whenever it is used.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WordSlide.Animation;
using WordSlide.Animation.Animations;
using WordSlide.Animation.Interpolators;
using WordSlide.Content;
using WordSlide.Utils;

using static WordSlide.Animation.Animations.AnimationBase;
using static WordSlide.Utils.ColourUtils;

namespace WordSlide.GameCore
{
    class NewThemeViewContainer : ViewContainerBase
    {
        /// <summary>
        /// First() throws if a view of that type is missing; the constructor adds exactly one of
        /// each.
        /// </summary>
        NewThemeInfoView infoView { get { return Positionables.OfType<NewThemeInfoView>().First(); } }
        NewThemeImageView imageView { get { return Positionables.OfType<NewThemeImageView>().First(); } }
        NewThemeConfirmView confirmView { get { return Positionables.OfType<NewThemeConfirmView>().First(); } }

        internal NewThemeViewContainer(GameController controller, string themeName)
        {
            Positionables.Add(new NewThemeInfoView(themeName));
            Positionables.Add(new NewThemeImageView(themeName));
            Positionables.Add(new NewThemeConfirmView(controller));
        }

        public override void AnimateIn()
        {
            base.AnimateIn();
            AnimationController.AddAnimation(new SlideInRightAnimation(this, OriginalBounds, new DecelerateInterpolator(), DurationType.MEDIUM));
        }

        public override void AnimateOut()
        {
            base.AnimateOut();
            AnimationController.AddAnimation(new SlideOutRightAnimation(this, new DecelerateInterpolator(), DurationType.MEDIUM));
        }

        internal override void GeneratePortraitGraphics()
        {
            // The portrait layout uses a block 75% of the height, centred vertically and split
            // 20/60/20. A height of 800 gives a 600-pixel block starting 300 above centre, with
            // 120, 360 and 120 for info, image and button.
            var backdropHeight = (int)(Bounds.Height * 0.75f);
            var infoHeight = (int)(backdropHeight * 0.2f);
            var imageHeight = (int)(backdropHeight * 0.6f);
            var buttonHeight = (int)(backdropHeight * 0.2f);
            infoView.SetOriginalBounds(new Rectangle(Bounds.Left, Bounds.Center.Y - backdropHeight / 2, Bounds.Width, infoHeight));
            // Each view is placed below the RealBounds of the view set just before it, so these
            // three calls must stay in this order.
            imageView.SetOriginalBounds(new Rectangle(Bounds.Left, infoView.RealBounds.Bottom, Bounds.Width, imageHeight));
            confirmView.SetOriginalBounds(new Rectangle(Bounds.Left, imageView.RealBounds.Bottom, Bounds.Width, buttonHeight));
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The overlay is drawn first so the child views appear on top of it.
            spriteBatch.Draw(AssetController.Pixel, Bounds, GetColour(ColourType.TRANSLUCENT));
            base.Draw(gameTime, spriteBatch);
        }
    }
}

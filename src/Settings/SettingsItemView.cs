/*
 * Draws one settings row, slides it in, and passes a tap on to its controller. Each Draw fills the
 * whole row with the primary colour, splits it into an icon area and a text area, and draws the
 * icon only when the item has one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using WordSlide.Animation;
using WordSlide.Animation.Animations;
using WordSlide.Animation.Interpolators;
using WordSlide.Content;
using WordSlide.Utils;

namespace WordSlide.Settings
{
    /// <summary>
    /// A settings row: the item's icon on the left fifth, its text after it.
    /// </summary>
    class SettingsItemView : ViewBase, ISettingsItemView
    {
        public ISettingsController Controller { get; set; }

        public SettingsItem Item { get; set; }

        internal SettingsItemView(ISettingsController controller, SettingsItem item)
        {
            Padding = new DrawingUtils.Padding(0.02f);

            Controller = controller;
            Item = item;
        }

        public override void AnimateIn()
        {
            base.AnimateIn();
            // Slides towards OriginalBounds, so the container must have set them first.
            AnimationController.AddAnimation(new SlideInLeftAnimation(this, OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.SHORT));
        }

        internal override void ViewTouched()
        {
            base.ViewTouched();
            // The base touch handling runs first; then the controller acts on this row's item.
            Controller.ItemSelected(Item);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(AssetController.Pixel, Bounds, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY));

            Rectangle iconBounds = new Rectangle(Bounds.Left, Bounds.Top, (int)(Bounds.Width * 0.2f), Bounds.Height);
            Rectangle textBounds = new Rectangle(iconBounds.Right, Bounds.Top, Bounds.Width - iconBounds.Width, Bounds.Height);
            // Shrinks each side by 20%, leaving the middle 60%: a 100 by 80 area becomes 60 by 48.
            // Done after textBounds is built, so the text still starts at the unshrunk icon area's
            // right edge.
            iconBounds.Inflate(-0.2f * iconBounds.Width, -0.2f * iconBounds.Height);

            if (Item.Icon != null)
            {
                DrawingUtils.DrawScaledImage(spriteBatch, Item.Icon, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT), iconBounds);
            }
            DrawText(spriteBatch, AssetController.Debug, textBounds, Item.Text, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT), DrawingUtils.Alignment.LEFT, 0.5f);
        }
    }
}

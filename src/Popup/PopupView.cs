/*
 * Builds the views of a popup. The container lays out a title, a body, optional action buttons and
 * an exit button. ExitView removes the top screen when tapped, PopupButton runs its action when
 * tapped, and TextView draws text over a filled rectangle. The container finds its children again
 * on every access by type and Tag, so there must be TextViews tagged "title" and "body" and at
 * least one ExitView.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;
using System.Linq;
using WordSlide.Content;
using WordSlide.Utils;

namespace WordSlide.Popup {
    internal class PopupViewContainer : ViewContainerBase {

        /// <summary>
        /// First throws if no matching child exists, and each access searches the list again.
        /// </summary>
        private TextView titleView => Positionables.OfType<TextView>().First(t => t.Tag == "title");
        private TextView bodyView => Positionables.OfType<TextView>().First(t => t.Tag == "body");
        private ExitView exitView => Positionables.OfType<ExitView>().First();
        /// <summary>
        /// Each access builds a new list, so the layout loop below rebuilds it on every iteration.
        /// </summary>
        private List<PopupButton> buttonViews => Positionables.OfType<PopupButton>().ToList();

        internal PopupViewContainer(string title, string body, List<PopupButton> buttons) {
            // Add title
            Positionables.Add(new TextView(title, ColourUtils.GetColour(ColourUtils.ColourType.ACCENT_TEXT), ColourUtils.GetColour(ColourUtils.ColourType.ACCENT), 0.6f, DrawingUtils.Alignment.CENTRE) {
                Tag = "title"
            });

            // Add description
            Positionables.Add(new TextView(body, ColourUtils.GetColour(ColourUtils.ColourType.BACKGROUND_ITEM), ColourUtils.GetColour(ColourUtils.ColourType.BACKGROUND), 0.8f, DrawingUtils.Alignment.CENTRE) {
                Tag = "body"
            });

            // Add exit button
            Positionables.Add(new ExitView());

            // Add chosen buttons
            if (buttons != null) {
                foreach (PopupButton button in buttons) {
                    Positionables.Add(button);
                }
            }
        }

        internal override void GeneratePortraitGraphics() {
            // Height is split into 20% title, 60% body and 20% buttons, stacked top to bottom.
            int titleHeight = (int)(Bounds.Height * 0.2f);
            int descHeight = (int)(Bounds.Height * 0.6f);
            int buttonHeight = (int)(Bounds.Height * 0.2f);

            titleView.SetOriginalBounds(new Rectangle(Bounds.Left, Bounds.Top, Bounds.Width, titleHeight));
            bodyView.SetOriginalBounds(new Rectangle(Bounds.Left, titleView.OriginalBounds.Bottom, Bounds.Width, descHeight));
            // Each button gets the smaller of 30% of the width or an equal share. For example,
            // width 384 with 2 buttons gives min(115.2, 192), which is 115, so the row is 230 wide
            // and centred. With no buttons the width is 0, which avoids dividing by zero.
            int buttonWidth = buttonViews.Count == 0 ? 0 : (int)System.Math.Min(Bounds.Width * 0.3f, Bounds.Width / buttonViews.Count);
            int totalButtonWidth = buttonWidth * buttonViews.Count;
            for (int i = 0; i < buttonViews.Count; i++) {
                buttonViews[i].SetOriginalBounds(new Rectangle(Bounds.Center.X - totalButtonWidth / 2 + i * buttonWidth, bodyView.OriginalBounds.Bottom, buttonWidth, buttonHeight));
            }

            int exitButtonSize = (int)(System.Math.Min(Bounds.Width, Bounds.Height) * 0.1f);
            // The exit button is 10% of the smaller side and overhangs the top-right corner. For
            // example, a size of 38 gives x = Right - 28 and y = Top - 9, because 38*3/4 is
            // evaluated as (38*3)/4.
            exitView.SetOriginalBounds(new Rectangle(Bounds.Right - exitButtonSize * 3/4, Bounds.Top - exitButtonSize /4, exitButtonSize, exitButtonSize));
        }

        public override void Update(GameTime gameTime) {
            base.Update(gameTime);

            // The body colours are re-read every frame, so a colour change shows up while the
            // popup is open; the title keeps its constructor colours.
            bodyView.BackgroundColour = ColourUtils.GetColour(ColourUtils.ColourType.BACKGROUND);
            bodyView.TextColour = ColourUtils.GetColour(ColourUtils.ColourType.BACKGROUND_ITEM);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
            // The background is filled before the children are drawn, so they appear on top of it.
            spriteBatch.Draw(AssetController.Pixel, Bounds, ColourUtils.GetColour(ColourUtils.ColourType.BACKGROUND));
            base.Draw(gameTime, spriteBatch);
        }
    }


    internal class ExitView : ViewBase {
        internal ExitView() {

        }

        internal override void ViewTouched() {
            base.ViewTouched();
            // Closing happens after the base touch handling.
            Screen.ScreenController.RemoveScreen();
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
            spriteBatch.Draw(AssetController.Pixel, Bounds, ColourUtils.GetColour(ColourUtils.ColourType.ACCENT));
            DrawText(spriteBatch, AssetController.Debug, "x", ColourUtils.GetColour(ColourUtils.ColourType.ACCENT_TEXT), DrawingUtils.Alignment.CENTRE, 0.8f);
        }
    }

    internal class PopupButton : ViewBase {

        private string text;
        System.Action action;

        internal PopupButton(string text, System.Action action) {
            // A 5% padding shrinks the drawn and touchable Bounds inside the assigned rectangle.
            Padding = new DrawingUtils.Padding(0.05f);
            this.text = text;
            this.action = action;
        }

        internal override void ViewTouched() {
            base.ViewTouched();
            // A null action leaves the tap with no effect beyond the base handling.
            action?.Invoke();
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
            spriteBatch.Draw(AssetController.Tile, Bounds, ColourUtils.GetColour(ColourUtils.ColourType.ACCENT));
            DrawText(spriteBatch, AssetController.Debug, text, ColourUtils.GetColour(ColourUtils.ColourType.ACCENT_TEXT), DrawingUtils.Alignment.CENTRE, 0.6f);
        }
    }


    internal class TextView : ViewBase {
        internal Color TextColour;
        internal Color BackgroundColour;
        internal string Text;
        private float fill;
        private DrawingUtils.Alignment alignment;

        /// <summary>
        /// The fill value is passed to DrawText as the largest share of the bounds the text may
        /// occupy.
        /// </summary>
        internal TextView(string text, Color textColour, Color backgroundColour, float fill, DrawingUtils.Alignment alignment = DrawingUtils.Alignment.CENTRE) {
            Text = text;
            this.fill = fill;
            this.alignment = alignment;
            TextColour = textColour;
            BackgroundColour = backgroundColour;
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
            spriteBatch.Draw(AssetController.Pixel, Bounds, BackgroundColour);
            DrawText(spriteBatch, AssetController.Debug, Text, TextColour, alignment, fill);
        }
    }

}

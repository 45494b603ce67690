/*
 * HUD button that toggles the controller's solve-letter mode when touched. It draws a framed box,
 * an outer fill with a background inset by a margin. While IsActive it reads "back to game";
 * otherwise it shows "use hint" beside an icon.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WordSlide.Content;
using WordSlide.Hud;
using WordSlide.Utils;
using static WordSlide.Utils.ColourUtils;
using static WordSlide.Utils.DrawingUtils;

namespace WordSlide.GameCore
{
    class HudSolveLetterView : HudComponentView
    {
        /// <summary>
        /// Read by Draw to choose colours and layout; nothing in this class sets it.
        /// </summary>
        internal bool IsActive;
        readonly IGameController controller;
        internal bool HasHighlight = true;

        /// <summary>
        /// This overload always draws the highlight frame.
        /// </summary>
        public HudSolveLetterView(IGameController controller, float fill, PanelPosition panelPos) : this(controller, fill, panelPos, true)
        {
        }

        public HudSolveLetterView(IGameController controller, float fill, PanelPosition panelPos, bool hasHighlight) : base(fill, panelPos)
        {
            this.controller = controller;
            HasHighlight = hasHighlight;
        }

        internal override void ViewTouched()
        {
            base.ViewTouched();
            controller.ToggleSolveLetterMode();
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            base.Draw(gameTime, spriteBatch);
            // The margin is 5% of the shorter side, so a 200x80 panel gets 4 pixels on each edge.
            var margin = (int)Math.Min(0.05f * Bounds.Width, 0.05f * Bounds.Height);
            var background = IsActive ? GetColour(ColourType.ACCENT) : GetColour(ColourType.PRIMARY_DARK);
            // With HasHighlight, the frame contrasts with the fill: primary when active, accent
            // otherwise. Without it, the frame takes the background colour and cannot be seen.
            var highlight = HasHighlight ? IsActive ? GetColour(ColourType.PRIMARY) : GetColour(ColourType.ACCENT) : background;
            spriteBatch.Draw(AssetController.Pixel, Bounds, highlight);
            var newBounds = new Rectangle(Bounds.Left + margin, Bounds.Top + margin, Bounds.Width - (2 * margin), Bounds.Height - (2 * margin));
            spriteBatch.Draw(AssetController.Pixel, newBounds, background);
            if (IsActive)
            {
                DrawText(spriteBatch, AssetController.Debug, "back to game", GetColour(ColourType.PRIMARY_TEXT), Alignment.CENTRE, 0.7f);
                return;
            }
            // In the inactive layout, 70% of the inner width goes to text and the rest to the
            // icon: 192 wide gives 134 and 58. The icon is a square half the shorter side of its
            // area, centred in it.
            var textWidth = (int)(newBounds.Width * 0.7f);
            var iconWidth = newBounds.Width - textWidth;
            var textBounds = new Rectangle(newBounds.Left, newBounds.Top, textWidth, newBounds.Height);
            var iconBounds = new Rectangle(textBounds.Right, newBounds.Top, iconWidth, newBounds.Height);
            var iconSize = (int)(Math.Min(iconBounds.Width, iconBounds.Height) * 0.5f);
            spriteBatch.Draw(AssetController.Hint, new Rectangle(iconBounds.Center.X - (iconSize / 2), iconBounds.Center.Y - (iconSize / 2), iconSize, iconSize), GetColour(ColourType.ACCENT));
            DrawText(spriteBatch, AssetController.Debug, textBounds, "use hint", GetColour(ColourType.PRIMARY_TEXT), Alignment.RIGHT, 0.8f);
        }
    }
}

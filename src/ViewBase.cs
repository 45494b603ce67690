/*
 * Base class for leaf views. A view stores an unpadded RealBounds, and the Bounds getter derives a
 * rectangle from it, shrunk by Padding about its centre, which is used for drawing and
 * hit-testing. Writing Bounds replaces RealBounds, so padding is reapplied on each read rather
 * than built up. Touch handling turns a press followed by a release into a call to ViewTouched.
 * The text helpers upper-case the text and scale it to fit.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using WordSlide.Content;
using WordSlide.Utils;

namespace WordSlide {
    internal abstract class ViewBase : IPositionable {
        public Rectangle Bounds {
            // For example, RealBounds (0,0,100,50) with horizontal padding 0.1 and vertical 0.2
            // gives (5,5,90,40). Fractions are truncated by the int casts.
            get { return new Rectangle((int)(RealBounds.Center.X - (1 - Padding.Horizontal) * RealBounds.Width / 2),
                                       (int)(RealBounds.Center.Y - (1 - Padding.Vertical) * RealBounds.Height / 2),
                                       (int)(RealBounds.Width * (1 - Padding.Horizontal)),
                                       (int)(RealBounds.Height * (1 - Padding.Vertical))); }
            set { RealBounds = value; }
        }
        /// <summary>
        /// This is the top-left corner of the padded Bounds, not of RealBounds.
        /// </summary>
        internal Vector2 Position { get { return new Vector2(Bounds.Left, Bounds.Top); } }
        public Rectangle OriginalBounds { get; set; }
        public Rectangle RealBounds { get; set; }
        public DrawingUtils.Padding Padding { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool HasTouchDown { get; set; }
        internal string Tag = "";

        protected ViewBase() {

        }

        /// <summary>
        /// OriginalBounds keeps the laid-out rectangle, while RealBounds can later be moved by
        /// Shift or by animations.
        /// </summary>
        public void SetOriginalBounds(Rectangle bounds) {
            OriginalBounds = bounds;
            Bounds = bounds;
            AnimateIn();
        }

        protected void DrawText(SpriteBatch spriteBatch, SpriteFont font, string text, Color color, DrawingUtils.Alignment alignment, float maxFill = 1) {
            DrawText(spriteBatch, font, Bounds, text, color, alignment, maxFill);
        }

        protected void DrawText(SpriteBatch spriteBatch, SpriteFont font, Rectangle bounds, string text, Color color, DrawingUtils.Alignment alignment, float maxFill = 1) {
            // The text is upper-cased before measuring, so the fitted scale matches the glyphs
            // actually drawn.
            string upperText = text.ToUpper();
            float scale = DrawingUtils.GetTextFitScale(font, upperText, bounds, maxFill);
            Vector2 origin = DrawingUtils.GetTextOrigin(font, upperText, bounds, alignment, scale);
            spriteBatch.DrawString(font, upperText, origin, color, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
        }

        /// <summary>
        /// The strike line runs through the middle of the upper-case text that DrawText draws.
        /// </summary>
        protected void DrawStrikethroughText(SpriteBatch spriteBatch, SpriteFont font, string text, Color color, DrawingUtils.Alignment alignment, float maxFill = 1) {
            string upperText = text.ToUpper();
            float scale = DrawingUtils.GetTextFitScale(font, upperText, Bounds, maxFill);
            // The scaled size sets the length and height of the line. For example, a 200x40
            // measurement at scale 0.5 gives a 100px line drawn 10px below the origin.
            Vector2 textSize = font.MeasureString(upperText) * scale;
            Vector2 origin = DrawingUtils.GetTextOrigin(font, upperText, Bounds, alignment, scale);
            // The original text is passed here, and DrawText upper-cases it again itself.
            DrawText(spriteBatch, font, Bounds, text, color, alignment, maxFill);
            DrawingUtils.DrawLine(spriteBatch, new Vector2(origin.X, origin.Y + textSize.Y / 2), new Vector2(origin.X + textSize.X, origin.Y + textSize.Y / 2), color, 1);
        }

        protected void DrawScaledImage(SpriteBatch spriteBatch, Texture2D texture, Color colour) {
            DrawingUtils.DrawScaledImage(spriteBatch, texture, colour, Bounds, 0);
        }

        public virtual void AnimateIn() { }

        public virtual void AnimateOut() { }

        /// <summary>
        /// Parents forward a touch only when it is inside this view's Bounds, so a tap needs a
        /// press and a release that both land inside. A release without an earlier press does
        /// nothing. The press flag is not cleared here; ControllerBase clears it on release.
        /// </summary>
        public virtual void HandleInput(TouchLocation touchLocation) {
            if (touchLocation.State == TouchLocationState.Pressed) {
                HasTouchDown = true;
            }

            if (HasTouchDown && touchLocation.State == TouchLocationState.Released) {
                ViewTouched();
            }
        }

        /// <summary>
        /// This hook runs on a completed tap; it does nothing unless a subclass overrides it.
        /// </summary>
        internal virtual void ViewTouched() { }

        public virtual void Update(GameTime gameTime) { }

        public abstract void Draw(GameTime gameTime, SpriteBatch spriteBatch);
    }
}

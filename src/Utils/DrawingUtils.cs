using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using WordSlide.Content;

namespace WordSlide.Utils {
    /// <summary>
    /// Layout values and drawing calls shared by the views: text is fitted into bounds, images keep
    /// their aspect ratio.
    /// </summary>
    static class DrawingUtils {
        internal enum Alignment {
            LEFT,
            RIGHT,
            CENTRE,
            TOP,
            BOTTOM
        }

        /// <summary>
        /// Each value is the total fraction of the size taken off, split evenly on both sides.
        /// </summary>
        internal struct Padding {
            internal float Horizontal;
            internal float Vertical;

            internal Padding(float padding) : this(padding, padding) { }

            internal Padding(float horizontal, float vertical) {
                Horizontal = horizontal;
                Vertical = vertical;
            }

            internal Padding(float top, float right, float bottom, float left) : this(left + right, top + bottom) { }
        }

        /// <summary>
        /// The scale at which the text fills at most maxFill of the bounds on both axes; empty text
        /// gives 0.
        /// </summary>
        internal static float GetTextFitScale(SpriteFont font, string text, Rectangle bounds, float maxFill) {
            Vector2 size = font.MeasureString(text);
            if (size.X <= 0 || size.Y <= 0) {
                return 0;
            }
            return Math.Min(bounds.Width * maxFill / size.X, bounds.Height * maxFill / size.Y);
        }

        /// <summary>
        /// Top-left point for the scaled text: LEFT and RIGHT centre it vertically at that edge,
        /// TOP and BOTTOM centre it horizontally at that edge.
        /// </summary>
        internal static Vector2 GetTextOrigin(SpriteFont font, string text, Rectangle bounds, Alignment alignment, float scale) {
            Vector2 size = font.MeasureString(text) * scale;
            float centreX = bounds.Center.X - size.X / 2;
            float centreY = bounds.Center.Y - size.Y / 2;
            switch (alignment) {
                case Alignment.LEFT:
                    return new Vector2(bounds.Left, centreY);
                case Alignment.RIGHT:
                    return new Vector2(bounds.Right - size.X, centreY);
                case Alignment.TOP:
                    return new Vector2(centreX, bounds.Top);
                case Alignment.BOTTOM:
                    return new Vector2(centreX, bounds.Bottom - size.Y);
                default:
                    return new Vector2(centreX, centreY);
            }
        }

        /// <summary>
        /// Fits the texture inside the bounds keeping its aspect ratio, centred and turned by
        /// rotation radians about its centre.
        /// </summary>
        internal static void DrawScaledImage(SpriteBatch spriteBatch, Texture2D texture, Color colour, Rectangle bounds, float rotation = 0) {
            float scale = Math.Min(bounds.Width / (float)texture.Width, bounds.Height / (float)texture.Height);
            spriteBatch.Draw(texture, bounds.Center.ToVector2(), null, colour, rotation, new Vector2(texture.Width / 2f, texture.Height / 2f), scale, SpriteEffects.None, 0);
        }

        internal static void DrawLine(SpriteBatch spriteBatch, Vector2 start, Vector2 end, Color colour, int thickness) {
            Vector2 edge = end - start;
            float angle = (float)Math.Atan2(edge.Y, edge.X);
            spriteBatch.Draw(AssetController.Pixel, new Rectangle((int)start.X, (int)start.Y, (int)edge.Length(), thickness), null, colour, angle, Vector2.Zero, SpriteEffects.None, 0);
        }

        internal static void DrawTextInBox(SpriteBatch spriteBatch, SpriteFont font, Rectangle bounds, string text, Color colour, Alignment alignment, float maxFill) {
            float scale = GetTextFitScale(font, text, bounds, maxFill);
            spriteBatch.DrawString(font, text, GetTextOrigin(font, text, bounds, alignment, scale), colour, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Centred text over a shadow copy offset by the bounds' size divided by shadowFactor.
        /// </summary>
        internal static void DrawDropShadowedText(SpriteBatch spriteBatch, string text, Rectangle bounds, Color colour, float fill, int shadowFactor) {
            SpriteFont font = AssetController.Debug;
            float scale = GetTextFitScale(font, text, bounds, fill);
            Vector2 origin = GetTextOrigin(font, text, bounds, Alignment.CENTRE, scale);
            Vector2 offset = new Vector2(bounds.Width, bounds.Height) / shadowFactor;
            spriteBatch.DrawString(font, text, origin + offset, ColourUtils.ShadowColour, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, text, origin, colour, 0, Vector2.Zero, scale, SpriteEffects.None, 0);
        }
    }
}

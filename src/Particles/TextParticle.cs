/*
 * Floating text that starts with a given velocity, slows down and shrinks over its lifetime. It is
 * drawn in the accent text colour with a drop shadow of the given strength.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using WordSlide.Utils;

namespace WordSlide.Particles
{
    class TextParticle : ParticleBase
    {
        private int shadowFactor;
        private string text;

        internal TextParticle(string text, Vector2 position, Vector2 velocity, int initialSize, float duration, int shadowFactor)
        {
            this.Position = position;
            this.Duration = duration;
            this.TimeLeft = duration;
            this.Velocity = velocity;
            this.Delay = 0;
            // Shrinking is left on, so the text scales linearly with its remaining life down to
            // nothing.
            this.InitialSize = this.CurrentSize = initialSize;
            this.shadowFactor = shadowFactor;
            this.text = text;
        }

        internal override void UpdateNextFrame(GameTime gameTime)
        {
            // The velocity loses 15% on every frame, so 10 becomes 8.5 and then 7.225, easing the
            // text to a stop.
            this.Velocity = this.Velocity * 0.85f;
            this.Position = this.Position + this.Velocity;
        }

        internal override void DrawNextFrame(SpriteBatch spriteBatch)
        {
            DrawingUtils.DrawDropShadowedText(spriteBatch, this.text, this.Bounds, ColourUtils.GetColour(ColourUtils.ColourType.ACCENT_TEXT), 1f, this.shadowFactor);
        }
    }
}

/*
 * A letter that flies under gravity and is drawn as drop-shadowed text. It keeps a fixed size
 * instead of shrinking. The shorter constructor uses the background item colour as the text
 * colour.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using WordSlide.Animation.Interpolators;
using WordSlide.Content;
using WordSlide.Utils;

namespace WordSlide.Particles
{
    class LetterParticle : GravityParticleBase
    {
        private readonly string text;
        private readonly Color textColour;

        internal LetterParticle(string text, Vector2 position, float duration, int delay = 0) : this(text, position, duration, ColourUtils.GetColour(ColourUtils.ColourType.BACKGROUND_ITEM), delay)
        {
        }

        internal LetterParticle(string text, Vector2 position, float duration, Color textColour, int delay = 0) : base(ColourUtils.GetColour(ColourUtils.ColourType.BACKGROUND_ITEM), AssetController.Tile, position, duration, delay)
        {
            this.text = text;
            this.textColour = textColour;

            // Turning off shrinking keeps the letter at full size for its whole life.
            this.IsShrinker = false;
            // The size is 10% of the smaller screen side, twice the size of the confetti
            // particles.
            this.InitialSize = this.CurrentSize = Math.Min((int)(GameRoot.Instance.ScreenSize.X * 0.1f), (int)(GameRoot.Instance.ScreenSize.Y * 0.1f));
        }

        internal override void DrawNextFrame(SpriteBatch spriteBatch)
        {
            // The letter is drawn in Bounds, which ParticleBase.Update recomputes before each
            // movement step.
            DrawingUtils.DrawDropShadowedText(spriteBatch, this.text, this.Bounds, this.textColour, 0.5f, 16);
        }
    }
}

/*
 * Makes a falling confetti piece: a gravity particle in the accent colour with a random confetti
 * texture, sized to 5% of the shorter screen side and drawn stretched to its bounds.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using WordSlide.Content;
using WordSlide.Utils;

namespace WordSlide.Particles
{
    class ConfettiParticle : GravityParticleBase
    {
        internal ConfettiParticle(Vector2 position, float duration, int delay = 0)
            : base(ColourUtils.GetColour(ColourUtils.ColourType.ACCENT), RandomUtils.GetRandomElement<Texture2D>(AssetController.Confetti), position, duration, delay)
        {
            SetSize();
        }

        private void SetSize()
        {
            // A 1080 by 1920 screen gives min(54, 96) = 54 px.
            InitialSize = CurrentSize = Math.Min((int)(GameRoot.Instance.ScreenSize.X * 0.05f), (int)(GameRoot.Instance.ScreenSize.Y * 0.05f));
        }

        internal override void DrawNextFrame(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Texture, Bounds, BackgroundColour);
        }
    }
}

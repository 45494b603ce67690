/*
 * A small square particle that drops straight down under gravity, with only slight sideways drift.
 * It uses the texture and colour given by the caller and draws a shadow beneath itself.
 * TowardsParticle spawns these as a trail.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using WordSlide.Utils;

namespace WordSlide.Particles
{
    class DropParticle : GravityParticleBase
    {
        const float SIZE_FACTOR = 0.05f;

        private readonly Color colour;

        internal DropParticle(Texture2D texture, Vector2 position, float duration, Color colour, int delay = 0) : base(colour, texture, position, duration, delay)
        {
            this.Position = position;
            this.Duration = duration;
            this.TimeLeft = duration;
            this.colour = colour;

            // There is no vertical speed to start with, so the particle begins falling from its
            // spawn point instead of being launched upward.
            this.Velocity = new Vector2(RandomUtils.RandomFloatBetween(-0.5f, 0.5f), 0);

            // The size is 5% of the smaller screen side, the same as BurstParticle.
            this.InitialSize = this.CurrentSize = Math.Min((int)(GameRoot.Instance.ScreenSize.X * SIZE_FACTOR), (int)(GameRoot.Instance.ScreenSize.Y * SIZE_FACTOR));

            this.Gravity = 20;
        }

        internal override void DrawNextFrame(SpriteBatch spriteBatch)
        {
            // The shadow is offset by size / 16 and drawn before the tinted sprite.
            spriteBatch.Draw(this.Texture, new Rectangle((int)(this.Position.X - (this.CurrentSize / 2) + (this.CurrentSize / 16)), (int)(this.Position.Y - (this.CurrentSize / 2) + (this.CurrentSize / 16)), this.CurrentSize, this.CurrentSize), ColourUtils.ShadowColour);
            spriteBatch.Draw(this.Texture, new Rectangle((int)(this.Position.X - (this.CurrentSize / 2)), (int)(this.Position.Y - (this.CurrentSize / 2)), this.CurrentSize, this.CurrentSize), this.colour);
        }
    }
}

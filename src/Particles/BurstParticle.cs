/*
 * A square confetti particle that falls under gravity and is drawn with an offset drop shadow. The
 * base constructor picks a random confetti texture, and callers can replace it afterwards. Its
 * size is derived from the screen. It replaces the base class's random launch velocity with a
 * gentler one and uses a lower gravity.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using WordSlide.Animation.Interpolators;
using WordSlide.Content;
using WordSlide.Hud;
using WordSlide.Screen;
using WordSlide.Utils;

namespace WordSlide.Particles
{
    class BurstParticle : GravityParticleBase
    {
        const float SIZE_FACTOR = 0.05f;

        private Color colour;

        internal BurstParticle(Vector2 position, float duration, Color colour, int delay = 0) : base(colour, RandomUtils.GetRandomElement(AssetController.Confetti), position, duration, delay)
        {
            this.Position = position;
            this.Duration = duration;
            this.TimeLeft = duration;

            // The size is 5% of the smaller screen dimension. On a 1080x1920 screen that is
            // min(54, 96) = 54.
            this.InitialSize = this.CurrentSize = Math.Min((int)(GameRoot.Instance.ScreenSize.X * SIZE_FACTOR), (int)(GameRoot.Instance.ScreenSize.Y * SIZE_FACTOR));

            this.colour = colour;

            // This replaces the base class's wider random velocity. The upward speed lies between
            // 2 and 8 and the sideways drift is at most 4.
            this.Velocity = new Vector2(RandomUtils.RandomFloatBetween(-4f, 4f), RandomUtils.RandomFloatBetween(-8f, -2f));

            // This overrides the base default of 98, so bursts fall more slowly.
            this.Gravity = 20;
        }

        internal override void DrawNextFrame(SpriteBatch spriteBatch)
        {
            // The shadow is offset down and right by size / 16 (3 px at size 54) and drawn first,
            // so the coloured sprite covers most of it.
            spriteBatch.Draw(this.Texture, new Rectangle((int)(this.Position.X - (this.CurrentSize / 2) + (this.CurrentSize / 16)), (int)(this.Position.Y - (this.CurrentSize / 2) + (this.CurrentSize / 16)), this.CurrentSize, this.CurrentSize), ColourUtils.ShadowColour);
            spriteBatch.Draw(this.Texture, new Rectangle((int)(this.Position.X - (this.CurrentSize / 2)), (int)(this.Position.Y - (this.CurrentSize / 2)), this.CurrentSize, this.CurrentSize), this.colour);
        }
    }
}

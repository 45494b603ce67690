/*
 * A particle that waits at its start point for half its life and then glides to an end point along
 * a decelerating curve. On each frame it leaves a falling trail particle. When it dies it bursts
 * into 16 confetti particles that use its texture and colour.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using WordSlide.Animation.Interpolators;
using WordSlide.Utils;

namespace WordSlide.Particles
{
    class TowardsParticle : ParticleBase
    {
        private Vector2 start;
        private Vector2 end;
        private Color colour;
        private Texture2D texture;
        private float timeBeforeMove;
        /// <summary>
        /// This particle's own easing curve for the glide. It is separate from the base
        /// Interpolator, which only affects size.
        /// </summary>
        private readonly IInterpolator interpolator = new DecelerateInterpolator();

        internal TowardsParticle(Texture2D texture, Vector2 start, Vector2 end, float duration, Color colour, float delay = 0) : base()
        {
            this.texture = texture;
            this.start = start;
            this.end = end;
            this.colour = colour;
            this.Delay = delay;

            this.InitialSize = this.CurrentSize = 32;
            this.IsShrinker = false;

            this.Duration = this.TimeLeft = duration;
            // The glide starts once half the duration has elapsed.
            this.timeBeforeMove = duration / 2f;

            this.Position = start;
            this.Velocity = Vector2.Zero;
        }

        internal override void OnComplete()
        {
            base.OnComplete();

            // The bursts last 750 ms. The object initialiser replaces each burst's random confetti
            // texture with this particle's texture.
            for(int i = 0; i < 16; i++) {
                ParticleController.AddParticle(new BurstParticle(this.Position, 750, colour, 0)
                {
                    Texture = texture
                });
            }
        }

        internal override void UpdateNextFrame(GameTime gameTime)
        {
            // Elapsed time is Duration - TimeLeft. With Duration 1000, the glide fraction is 1 -
            // TimeLeft / 500, so TimeLeft 500 gives 0 (start), 250 gives 0.5 and 0 gives 1 (end).
            if(this.Duration - this.TimeLeft >= timeBeforeMove)
            {
                this.Position = this.start + ((this.end - this.start) * this.interpolator.GetProgress(1f - (this.TimeLeft / (this.Duration - timeBeforeMove))));
            }

            // A 500 ms drop particle is spawned on every update frame, including while the
            // particle is waiting at its start.
            ParticleController.AddParticle(new DropParticle(this.texture, this.Position, 500, this.colour, 0));
        }

        internal override void DrawNextFrame(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(this.texture, new Rectangle((int)(this.Position.X - (this.CurrentSize / 2) + (this.CurrentSize / 16)), (int)(this.Position.Y - (this.CurrentSize / 2) + (this.CurrentSize / 16)), this.CurrentSize, this.CurrentSize), ColourUtils.ShadowColour);
            spriteBatch.Draw(this.texture, new Rectangle((int)(this.Position.X - (this.CurrentSize / 2)), (int)(this.Position.Y - (this.CurrentSize / 2)), this.CurrentSize, this.CurrentSize), this.colour);
        }
    }
}

/*
 * The base for particles that fly under gravity. It stores a texture and colour, and gives each
 * particle a random upward launch that subclasses may overwrite. Each update moves the particle by
 * its velocity and then adds gravity scaled by the frame time. A particle that has left the screen
 * sideways is turned back at a reduced speed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using WordSlide.Utils;

namespace WordSlide.Particles
{
    abstract class GravityParticleBase : ParticleBase
    {
        #region Graphics Properties
        internal Texture2D Texture;
        internal Color BackgroundColour;
        #endregion

        /// <summary>
        /// Subclasses lower this value. It is added to the vertical velocity per second of game
        /// time.
        /// </summary>
        protected float Gravity = 98f;

        internal GravityParticleBase(Color backgroundColour, Texture2D texture, Vector2 position, float duration, int delay = 0)
        {
            this.Position = position;
            this.Duration = duration;
            this.TimeLeft = duration;
            this.BackgroundColour = backgroundColour;
            this.Texture = texture;
            // The default launch goes upward (negative Y) at 2 to 32 with up to 16 sideways.
            this.Velocity = new Vector2(RandomUtils.RandomFloatBetween(-16f, 16f), RandomUtils.RandomFloatBetween(-32f, -2f));
            this.Delay = delay;
        }

        internal override void UpdateNextFrame(GameTime gameTime)
        {
            // The position moves by the full velocity on every frame, without scaling by time.
            // Only gravity is scaled by time: at 60 fps, a gravity of 20 adds about 0.33 per
            // frame.
            Position = Position + Velocity;
            Velocity = new Vector2(Velocity.X, Velocity.Y + Gravity * (float)gameTime.ElapsedGameTime.TotalSeconds);

            // A particle past either side edge and still moving out has its horizontal speed
            // reversed and halved, e.g. 8 becomes -4.
            if ((Position.X < 0 && Velocity.X < 0) || (Position.X > GameRoot.Instance.ScreenSize.X && Velocity.X > 0))
                Velocity = new Vector2(Velocity.X * -0.5f, Velocity.Y);
        }
    }
}

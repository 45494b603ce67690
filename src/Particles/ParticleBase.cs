/*
 * The base for every particle. It holds position, velocity and timing. Update first waits out any
 * delay, then computes a size factor from the remaining life, counts the life down and rebuilds
 * square Bounds around the position. After that, UpdateNextFrame moves the particle. Draw skips
 * particles that are still delayed. Duration, TimeLeft and Delay are all in milliseconds of game
 * time.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using WordSlide.Animation.Interpolators;

namespace WordSlide.Particles
{
    abstract class ParticleBase
    {
        internal Vector2 Position;
        internal Vector2 Velocity = Vector2.Zero;
        internal Vector2 Scale = Vector2.One;
        internal IInterpolator Interpolator;

        internal float Duration;
        internal float TimeLeft;
        internal float Delay;

        protected Rectangle Bounds;
        protected int InitialSize;
        protected int CurrentSize;
        protected bool IsShrinker = true;
        /// <summary>
        /// Progress rises from 0 to 1 as TimeLeft falls from Duration to 0.
        /// </summary>
        protected float Progress { get => 1f - (this.TimeLeft / this.Duration); }
        /// <summary>
        /// A particle is dead once its life reaches zero or less, even if it overshoots into
        /// negative values.
        /// </summary>
        internal bool IsDead => this.TimeLeft <= 0;

        internal virtual void OnComplete()
        {

        }

        internal virtual void Update(GameTime gameTime)
        {
            if (this.Delay > 0)
            {
                // While a delay is counting down, the particle neither ages nor moves. The frame
                // that takes the delay to zero or below also returns early.
                this.Delay -= (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                return;
            }

            // The factor is the fraction of life left, taken before this frame's decrement. For
            // example, Duration 1000 and TimeLeft 250 give 0.25, so a shrinking particle with
            // InitialSize 40 becomes 10.
            float progressFactor = this.Interpolator == null ? 1f - this.Progress : this.Interpolator.GetProgress(1f - this.Progress);
            this.TimeLeft -= (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            this.CurrentSize = this.IsShrinker ? (int)(this.InitialSize * progressFactor) : this.InitialSize;
            // Bounds are centred on the position from before this frame's move, because
            // UpdateNextFrame runs afterwards.
            this.Bounds = new Rectangle((int)this.Position.X - (this.CurrentSize / 2), (int)this.Position.Y - (this.CurrentSize / 2), this.CurrentSize, this.CurrentSize);

            this.UpdateNextFrame(gameTime);
        }

        internal abstract void UpdateNextFrame(GameTime gameTime);

        internal virtual void Draw(SpriteBatch spriteBatch)
        {
            if (this.Delay > 0)
                return;

            this.DrawNextFrame(spriteBatch);
        }

        internal abstract void DrawNextFrame(SpriteBatch spriteBatch);
    }
}

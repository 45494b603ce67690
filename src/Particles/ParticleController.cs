/*
 * Keeps the single shared list of live particles. Each update advances every particle, calls its
 * completion hook once it is dead and then drops it. Draw paints the particles in the order they
 * were added.
 */
using System.Collections.Generic;
using WordSlide.GameCore;
using WordSlide.Hud;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WordSlide.Utils;
using Microsoft.Xna.Framework.Input.Touch;
using System.Linq;

namespace WordSlide.Particles
{
    static class ParticleController
    {
        private static List<ParticleBase> particles = new List<ParticleBase>();

        internal static void AddParticle(ParticleBase particle)
        {
            particles.Add(particle);
        }

        internal static void Clear()
        {
            particles.Clear();
        }

        internal static void Update(GameTime gameTime)
        {
            // Iterating over a copy lets particles add new ones, and dead ones be removed, without
            // breaking the loop. Particles added during this pass are first updated on the next
            // frame.
            foreach(ParticleBase particle in particles.ToArray())
            {
                particle.Update(gameTime);

                if(particle.IsDead)
                {
                    // OnComplete runs before removal, so a dying particle can still read its final
                    // position when it spawns followers.
                    particle.OnComplete();

                    particles.Remove(particle);
                }
            }
        }

        internal static void Draw(SpriteBatch spriteBatch)
        {
            foreach (ParticleBase particle in particles.ToArray())
            {
                particle.Draw(spriteBatch);
            }
        }
    }
}

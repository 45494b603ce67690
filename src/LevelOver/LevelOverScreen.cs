/*
 * Marks itself as not full-screen and gives the level and elapsed seconds to a new
 * LevelOverController. It adds no HUD components of its own.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using WordSlide.Analytics;
using WordSlide.Content;
using WordSlide.GameCore;
using WordSlide.Particles;
using WordSlide.Screen;
using WordSlide.Sound;

namespace WordSlide.LevelOver
{
    class LevelOverScreen : ScreenBase
    {
        internal LevelOverScreen(Level level, int seconds) : base()
        {
            this.IsFullScreen = false;
            this.Controller = new LevelOverController(level, seconds);
        }

        internal override void InitialiseHud()
        {

        }
    }
}

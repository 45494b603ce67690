// Stand-in for the phone's screen on the desktop (DesktopGL host part, not game code): gives the
// back buffer the display's size before LoadContent, as the phone's host would. The window covers
// the display from its top-left corner; a full-screen SDL window keeps its first size under Xvfb,
// which has no window manager.

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WordSlide.Desktop
{
    internal sealed class PhoneScreen : GameComponent
    {
        public PhoneScreen(Game game) : base(game) { }

        /// <summary>Runs in Game.Initialize, before LoadContent (set from Main, Run would undo it).</summary>
        public override void Initialize()
        {
            if (Game.Services.GetService(typeof(IGraphicsDeviceManager)) is GraphicsDeviceManager graphics)
            {
                var mode = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode;
                graphics.IsFullScreen = false;
                graphics.PreferredBackBufferWidth = mode.Width;
                graphics.PreferredBackBufferHeight = mode.Height;
                graphics.ApplyChanges();
                Game.Window.Position = Point.Zero;
            }
            base.Initialize();
        }
    }
}

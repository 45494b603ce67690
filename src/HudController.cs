/*
 * Keeps one HudViewContainer holding the HUD components and sizes it to the full screen. Adding or
 * clearing components re-runs the layout straight away, so new views get bounds before the next
 * draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Linq;

namespace WordSlide
{
    namespace Hud
    {
        internal class HudController : ControllerBase
        {
            internal const float PANEL_HEIGHT = 0.1f;
            internal const float TOTAL_HEIGHT = 0.2f;

            /// <summary>
            /// First() throws if no HudViewContainer is present; the constructor adds one.
            /// </summary>
            internal HudViewContainer HudContainer { get { return ViewContainers.OfType<HudViewContainer>().First(); } }
            internal Rectangle HintCountIconBounds { get { return HudContainer.HintCountIconBounds; } }

            /// <summary>
            /// The initializer runs at construction, so GameRoot.Instance and its ScreenSize must
            /// already exist when a HudController is created.
            /// </summary>
            public override Rectangle Bounds { get; set; } = new Rectangle(0, 0, (int)GameRoot.Instance.ScreenSize.X, (int)GameRoot.Instance.ScreenSize.Y);

            internal HudController()
            {
                ViewContainers.Add(new HudViewContainer());
            }

            internal void AddComponent(ViewBase view)
            {
                HudContainer.Positionables.Add(view);
                GeneratePortraitGraphics();
            }

            internal void Clear()
            {
                HudContainer.Positionables.Clear();
                GeneratePortraitGraphics();
            }

            internal override void GeneratePortraitGraphics()
            {
                // The container receives the full-screen rectangle before the base layout step
                // runs.
                HudContainer.Bounds = Bounds;

                base.GeneratePortraitGraphics();
            }
        }
    }
}

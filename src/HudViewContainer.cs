/*
 * Lays out HUD components into a top strip and a bottom strip, each a tenth of the container's
 * height. Each component sits in the strip named by its PanelPos. A component's width is its share
 * of the strip's total Fill, and components are placed left to right in list order. Components are
 * found by filtering Positionables on each access, so the lists always reflect the current
 * contents.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using WordSlide.Animation;

namespace WordSlide
{
    namespace Hud
    {
        internal class HudViewContainer : ViewContainerBase
        {
            internal const float PANEL_HEIGHT = 0.1f;
            internal const float TOTAL_HEIGHT = 0.2f;

            protected Rectangle BottomPanelBounds;
            protected Rectangle TopPanelBounds;

            /// <summary>
            /// Returns an empty rectangle when no hint count view exists. Otherwise it returns the
            /// first one's IconBounds, which changes only when that view draws.
            /// </summary>
            internal Rectangle HintCountIconBounds { get { return AllComponents.OfType<HudHintCountView>().Any() ? AllComponents.OfType<HudHintCountView>().First().IconBounds : Rectangle.Empty; } }
            internal List<HudComponentView> AllComponents { get { return Positionables.OfType<HudComponentView>().ToList(); } }
            List<HudComponentView> topComponents { get { return AllComponents.Where(component => component.PanelPos == HudComponentView.PanelPosition.TOP).ToList(); } }
            List<HudComponentView> bottomComponents { get { return AllComponents.Where(component => component.PanelPos == HudComponentView.PanelPosition.BOTTOM).ToList(); } }

            internal override void GeneratePortraitGraphics()
            {
                // Pending animations on each component are cleared before new bounds are assigned.
                foreach(HudComponentView view in AllComponents)
                {
                    AnimationController.Clear(view);
                }

                // Rounded up, so 1920 high bounds give a 192 pixel strip. The bottom strip then
                // spans y 1728 to 1920.
                int panelHeight = (int)Math.Ceiling(Bounds.Height * PANEL_HEIGHT);

                BottomPanelBounds = new Rectangle(Bounds.Left, Bounds.Bottom - panelHeight, Bounds.Width, panelHeight);
                TopPanelBounds = new Rectangle(Bounds.Left, Bounds.Top, Bounds.Width, panelHeight);

                GeneratePanel(TopPanelBounds, topComponents);
                GeneratePanel(BottomPanelBounds, bottomComponents);
            }

            private void GeneratePanel(Rectangle outerBounds, List<HudComponentView> components)
            {
                // An empty panel gives a total of 0, but the loop never runs, so nothing is
                // divided by it.
                float totalFill = components.Sum(component => component.Fill);

                int left = 0;

                for (int i = 0; i < components.Count; i++)
                {
                    HudComponentView component = components[i];

                    // Example with a 1080 wide strip and Fills of 1, 2 and 1 (total 4). Widths are
                    // 270, 540 and 270, and lefts are 0, 270 and 810. Each rectangle is one pixel
                    // wider than its step, so neighbours overlap by a pixel rather than leave
                    // rounding gaps. Positions start from x = 0.
                    int width = (int)Math.Ceiling(component.Fill / totalFill * outerBounds.Width);
                    // Features are 1.2 times taller. For example, a 192 strip gives floor(230.4) =
                    // 230.
                    int height = component.IsFeature ? (int)Math.Floor(outerBounds.Height * 1.2f) : outerBounds.Height;

                    // Top components start at the strip top and grow downward. Bottom components
                    // are anchored so their last row matches the strip's bottom with one extra
                    // pixel, so a taller feature grows upward past the strip.
                    component.SetOriginalBounds(new Rectangle(left, component.PanelPos == HudComponentView.PanelPosition.TOP ? outerBounds.Top : outerBounds.Bottom - height + 1, width + 1, height));

                    left += width;
                }
            }
        }
    }
}

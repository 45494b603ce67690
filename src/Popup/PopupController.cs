/*
 * Hosts a single PopupViewContainer and centres it in the controller's area at 80% of its width
 * and 60% of its height.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using WordSlide.Content;
using WordSlide.Utils;

namespace WordSlide.Popup {
    internal class PopupController : ControllerBase {

        private const float WIDTH_RATIO = 0.8f;
        private const float HEIGHT_RATIO = 0.6f;

        internal PopupController(string title, string body, List<PopupButton> buttons) {
            ViewContainers.Add(new PopupViewContainer(title, body, buttons));
        }

        internal override void GeneratePortraitGraphics() {
            int popupWidth = (int)(Bounds.Width * WIDTH_RATIO);
            int popupHeight = (int)(Bounds.Height * HEIGHT_RATIO);
            // For example, Bounds (0,100,480,800) has centre (240,500), which gives a 384x480
            // popup at (48,260). The popup is positioned before the base call runs the container's
            // own layout, so the layout sees the new rectangle.
            ViewContainers[0].SetOriginalBounds(new Rectangle(Bounds.Center.X - popupWidth / 2, Bounds.Center.Y - popupHeight / 2, popupWidth, popupHeight));
            base.GeneratePortraitGraphics();
        }
    }
}

/*
 * Wraps a PopupController in a screen that is not full-screen; passing null buttons leaves only
 * the exit button.
 */
using System.Collections.Generic;
using WordSlide.Utils;

namespace WordSlide.Popup {
    internal class PopupScreen : Screen.ScreenBase {

        internal PopupScreen(string title, string body, List<PopupButton> buttons = null) {
            IsFullScreen = false;
            Controller = new PopupController(title, body, buttons);
        }

        /// <summary>
        /// The popup adds no HUD components.
        /// </summary>
        internal override void InitialiseHud() {

        }
    }
}

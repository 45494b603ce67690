/*
 * Base for a game screen that pairs one controller with the shared progress controller and the
 * shared HUD, and forwards input, layout, update and draw to them. Subclasses set Controller and
 * build the HUD in InitialiseHud. GeneratePortraitGraphics calls InitialiseHud after both
 * controllers have laid out. Full-screen screens also route touches to the HUD and draw the
 * progress overlay on top of the controller.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

using WordSlide.Progress;

namespace WordSlide.Screen {
    abstract class ScreenBase {
        internal bool IsFullScreen { get; set; } = true;
        protected ControllerBase Controller;
        /// <summary>
        /// Static, so every screen shares this one progress controller and its state.
        /// </summary>
        internal static ProgressController ProgressController = new ProgressController();

        internal abstract void InitialiseHud();

        public Rectangle Bounds => new Rectangle(0, 0, (int)GameRoot.Instance.ScreenSize.X, (int)GameRoot.Instance.ScreenSize.Y);
        internal bool IsDying { get; set; }


        /// <summary>
        /// Dying screens drop all touches. A touch inside the controller's bounds on a full-screen
        /// screen reaches both the controller and the HUD.
        /// </summary>
        internal void HandleInput(TouchCollection touchCollection) {
            if (IsDying) {
                return;
            }
            foreach (var touch in touchCollection) {
                if (Controller.Bounds.Contains(touch.Position)) {
                    Controller.HandleInput(touch);
                }
                if (IsFullScreen) {
                    ScreenController.HudController.HandleInput(touch);
                }
            }
        }
        
        internal virtual void GeneratePortraitGraphics() {
            Controller.GeneratePortraitGraphics();
            ProgressController.GeneratePortraitGraphics();
            InitialiseHud();
        }

        internal virtual void BecameTop() {
            Controller.BecameTop();
            ProgressController.BecameTop();
            GeneratePortraitGraphics();
        }

        internal virtual void Update(GameTime gameTime) {
            // Progress updates before the controller each frame.
            ProgressController.Update(gameTime);
            Controller.Update(gameTime);
        }

        internal virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
            Controller.Draw(gameTime, spriteBatch);
            // Drawn after the controller so the progress overlay sits above it.
            if (IsFullScreen) {
                ProgressController.Draw(gameTime, spriteBatch);
            }
        }
    }
}

/*
 * A screen's controller keeps a list of view containers and passes touch input, per-frame updates,
 * drawing and portrait layout down to them. SetOriginalBounds stores the layout rectangle, then
 * calls AnimateIn, which is empty here and left to subclasses. BecameTop replays entry animations
 * for on-screen containers. FinishedAnimatingOut removes the top screen through ScreenController,
 * so subclasses call it once their exit animation ends. Drawing and layout walk a snapshot of the
 * list, so containers can be added or removed during those loops.
 */
using System.Linq;

namespace WordSlide {
    internal abstract class ControllerBase  : IPositionable {
        /// <summary>
        /// The default area sits below the top HUD panel and leaves out the total HUD height. For
        /// example, with a 1000px-tall screen, PANEL_HEIGHT 0.1 and TOTAL_HEIGHT 0.2, it starts at
        /// Y=100 and is 800 high. The initialiser reads GameRoot.Instance, so the game root and its
        /// graphics device must exist before any controller is constructed.
        /// </summary>
        public virtual Microsoft.Xna.Framework.Rectangle Bounds { get; set; } = new Microsoft.Xna.Framework.Rectangle(0, (int)(GameRoot.Instance.ScreenSize.Y * Hud.HudController.PANEL_HEIGHT), (int)GameRoot.Instance.ScreenSize.X, (int)(GameRoot.Instance.ScreenSize.Y - GameRoot.Instance.ScreenSize.Y * Hud.HudController.TOTAL_HEIGHT));
        public Microsoft.Xna.Framework.Rectangle OriginalBounds { get; set; }
        public Microsoft.Xna.Framework.Rectangle RealBounds { get; set; }
        public Utils.DrawingUtils.Padding Padding { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool HasTouchDown { get; set; }
        protected System.Collections.Generic.List<ViewContainerBase> ViewContainers = new System.Collections.Generic.List<ViewContainerBase>();

        protected ControllerBase() {

        }

        /// <summary>
        /// Bounds is assigned before AnimateIn so that an overriding animation starts from the new
        /// rectangle.
        /// </summary>
        public void SetOriginalBounds(Microsoft.Xna.Framework.Rectangle bounds) {
            OriginalBounds = bounds;
            Bounds = bounds;
            AnimateIn();
        }

        protected void FinishedAnimatingOut() {
            Screen.ScreenController.RemoveScreen();
        }

        internal virtual void BecameTop() {
            foreach (ViewContainerBase viewContainer in ViewContainers) {
                // Only containers whose unpadded RealBounds overlap the visible screen animate in;
                // containers positioned off-screen are left as they are.
                if (GameRoot.Instance.ScreenBounds.Intersects(viewContainer.RealBounds)) {
                    viewContainer.AnimateIn();
                }
            }
        }

        internal virtual void GeneratePortraitGraphics() {
            foreach (ViewContainerBase viewContainer in ViewContainers.ToArray()) { // ToArray prevents collection modified exception.
                viewContainer.GeneratePortraitGraphics();
            }
        }

        public virtual void AnimateIn() { }

        public virtual void AnimateOut() { }

        public virtual void HandleInput(Microsoft.Xna.Framework.Input.Touch.TouchLocation touchLocation) {
            // Pass to containers first to check if they've been touched
            foreach (ViewContainerBase viewContainer in ViewContainers) {
                // A container receives the touch only when the point lies inside its padded
                // Bounds.
                if (viewContainer.Bounds.Contains(touchLocation.Position)) {
                    viewContainer.HandleInput(touchLocation);
                }

                foreach (IPositionable positionable in viewContainer.Positionables) {
                    // On any release, every direct child of every container has its pending press
                    // cleared, wherever the finger lifted. A press that slid off a view therefore
                    // cannot fire on a later release. Children of nested containers are not
                    // reached by this loop.
                    if (touchLocation.State == Microsoft.Xna.Framework.Input.Touch.TouchLocationState.Released) {
                        positionable.HasTouchDown = false;
                    }
                }
            }
        }

        public virtual void Update(Microsoft.Xna.Framework.GameTime gameTime) {
            // Update containers
            foreach (ViewContainerBase viewContainer in ViewContainers) {
                viewContainer.Update(gameTime);
            }
        }

        /// <summary>
        /// Only visible containers are drawn, in list order, so later containers paint over earlier
        /// ones.
        /// </summary>
        public virtual void Draw(Microsoft.Xna.Framework.GameTime gameTime, Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch) {
            // Draw containers
            foreach (ViewContainerBase viewContainer in ViewContainers.Where(vc => vc.IsVisible).ToArray()) { // ToArray prevents collection modified exception.
                viewContainer.Draw(gameTime, spriteBatch);
            }
        }
    }
}

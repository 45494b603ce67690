/*
 * Base class for containers. A container holds IPositionables, which may be leaf views or nested
 * containers, and passes input, updates, drawing and animation calls down to them. Its padded
 * Bounds follow the same rule as ViewBase, except that X and Y are rounded up. Subclasses
 * implement GeneratePortraitGraphics to place their children inside Bounds, usually through
 * SetOriginalBounds. Shift moves the whole tree vertically.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System.Collections.Generic;
using System.Linq;
using WordSlide.Utils;

namespace WordSlide {
    internal abstract class ViewContainerBase : IPositionable {
        internal List<IPositionable> Positionables = new List<IPositionable>();

        public Rectangle Bounds {
            get {
                // Rounding up can put the edge one pixel past ViewBase's truncation. For example,
                // RealBounds (0,0,99,...) with horizontal padding 0.1 gives 49 - 44.55 = 4.45,
                // which becomes 5 here and 4 in ViewBase.
                return new Rectangle((int)System.Math.Ceiling(RealBounds.Center.X - (1 - Padding.Horizontal) * RealBounds.Width / 2),
                                     (int)System.Math.Ceiling(RealBounds.Center.Y - (1 - Padding.Vertical) * RealBounds.Height / 2),
                                     (int)(RealBounds.Width * (1 - Padding.Horizontal)),
                                     (int)(RealBounds.Height * (1 - Padding.Vertical)));
            }
            set => RealBounds = value;
        }
        public Rectangle OriginalBounds { get; set; }
        public Rectangle RealBounds { get; set; }
        public DrawingUtils.Padding Padding { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool HasTouchDown { get; set; }

        protected ViewContainerBase() {

        }

        public void SetOriginalBounds(Rectangle bounds) {
            OriginalBounds = bounds;
            Bounds = bounds;
            AnimateIn();
        }

        /// <summary>
        /// Each child's press flag is cleared, and nested containers are cleared recursively.
        /// </summary>
        protected void RemoveAllTouchDowns() {
            foreach (IPositionable positionable in Positionables) {
                if (positionable is ViewContainerBase) {
                    HasTouchDown = false;
                    (positionable as ViewContainerBase).RemoveAllTouchDowns();
                }
                positionable.HasTouchDown = false;
            }
        }

        /// <summary>
        /// Only the Y part of direction is applied, truncated to whole pixels; nested containers
        /// shift their own children and their own bounds.
        /// </summary>
        internal virtual void Shift(Vector2 direction) {
            foreach (IPositionable positionable in Positionables) {
                if (positionable is ViewContainerBase) {
                    (positionable as ViewContainerBase).Shift(direction);
                    // A nested container moves its own bounds inside its own Shift call, so
                    // skipping it here keeps it from being moved twice.
                    continue;
                }
                // Shift adds to RealBounds and writes through the Bounds setter, so padding is not
                // applied twice. Only direction.Y is used, truncated toward zero.
                positionable.Bounds = new Rectangle(positionable.RealBounds.X, positionable.RealBounds.Y + (int)direction.Y, positionable.RealBounds.Width, positionable.RealBounds.Height);
            }
            Bounds = new Rectangle(RealBounds.X, RealBounds.Y + (int)direction.Y, RealBounds.Width, RealBounds.Height);
        }

        public virtual void AnimateIn() {
            foreach (IPositionable positionable in Positionables) {
                // Only children whose RealBounds overlap the screen animate in.
                if (GameRoot.Instance.ScreenBounds.Intersects(positionable.RealBounds)) {
                    positionable.AnimateIn();
                }
            }
        }

        /// <summary>
        /// AnimateOut reaches every child, with no check against the screen.
        /// </summary>
        public virtual void AnimateOut() { 
            foreach (IPositionable positionable in Positionables) {
                positionable.AnimateOut();
            }
        }

        public virtual void HandleInput(TouchLocation touchLocation) {
            // ToArray prevents collection modified exception.
            foreach (IPositionable positionable in Positionables.ToArray()) {
                // Hit-testing uses each child's padded Bounds, so touches in the padding margin
                // are ignored.
                if (positionable.Bounds.Contains(touchLocation.Position)) {
                    positionable.HandleInput(touchLocation);
                }
            }
        }

        public virtual void Update(GameTime gameTime) {
            // ToArray prevents collection modified exception.
            foreach (IPositionable positionable in Positionables.ToArray()) {
                positionable.Update(gameTime);
            }
        }

        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
            // ToArray prevents collection modified exception.
            foreach (IPositionable positionable in Positionables.Where(p => p.IsVisible).ToArray()) {
                positionable.Draw(gameTime, spriteBatch);
            }
        }

        /// <summary>
        /// Implementations should lay out children from the current Bounds, which PopupController
        /// sets before calling this.
        /// </summary>
        internal abstract void GeneratePortraitGraphics();
    }
}

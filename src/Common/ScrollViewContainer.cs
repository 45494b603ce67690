/*
 * Vertically scrolling container with momentum. HandleInput reads vertical drag gestures and keeps
 * the last delta as the direction. Update filters the children that intersect the container,
 * applies one Shift and runs the base update, and Draw draws only those children. Shift moves
 * every child by the Y delta, passing nested containers on to their own Shift, then shrinks the
 * delta by 10% until it stops.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System.Collections.Generic;
using System.Linq;
using WordSlide.Animation;

namespace WordSlide.Common
{
    internal abstract class ScrollViewContainer : ViewContainerBase
    {
        private Vector2 direction = Vector2.Zero;
        private IEnumerable<IPositionable> visiblePositionables;

        protected ScrollViewContainer()
        {
        }

        /// <summary>
        /// First throws when the container has no children, so Shift needs at least one child.
        /// </summary>
        private IPositionable lowestPositionable => Positionables.OrderBy(view => view.RealBounds.Bottom)
                                                   .Reverse()
                                                   .First();

        private IPositionable highestPositionable => Positionables.OrderBy(view => view.RealBounds.Top)
                                                    .First();

        private void Shift()
        {
            if (direction == Vector2.Zero || AnimationController.IsAnimating())
            {
                return;
            }

            // Nothing moves while any animation runs; a downward drag stops once the top child is
            // below the container top, and an upward drag stops once the bottom child is above its
            // bottom.
            if (direction.Y > 0 && highestPositionable.RealBounds.Top > RealBounds.Top)
            {
                return;
            }
            if (direction.Y < 0 && lowestPositionable.RealBounds.Bottom < RealBounds.Bottom)
            {
                return;
            }

            foreach (var positionable in Positionables)
            {
                if (positionable is ViewContainerBase)
                {
                    (positionable as ViewContainerBase).Shift(direction);
                }
                else
                {
                    positionable.Bounds = new Rectangle(positionable.RealBounds.X, positionable.RealBounds.Y + (int)direction.Y, positionable.RealBounds.Width, positionable.RealBounds.Height);
                }
            }

            // A delta of 20 becomes 18, then 16.2, and drops below 0.1, which stops it, after 51
            // shifts.
            direction *= 0.9f;

            if (direction.Length() < 0.1f)
            {
                direction = Vector2.Zero;
            }

            RemoveAllTouchDowns();
        }

        internal void Reset()
        {
            direction = Vector2.Zero;
        }

        public override void HandleInput(TouchLocation touchLocation)
        {
            base.HandleInput(touchLocation);

            // This replaces the global gesture set; if several drags are queued, only the last
            // delta is kept.
            TouchPanel.EnabledGestures = GestureType.VerticalDrag;
            while (TouchPanel.IsGestureAvailable)
            {
                var gesture = TouchPanel.ReadGesture();

                direction = gesture.Delta;
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Where is deferred, so the intersection test runs when Draw enumerates it, after
            // Shift and the base update have moved the children.
            visiblePositionables = Positionables.Where(x => RealBounds.Intersects(x.RealBounds));

            Shift();

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (var positionable in visiblePositionables.ToArray())
            {
                positionable.Draw(gameTime, spriteBatch);
            }
        }
    }
}

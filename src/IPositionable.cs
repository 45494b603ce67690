/*
 * Contract for every on-screen element that animations and containers move, draw and pass touches
 * to. Animations assign Bounds on each frame and read RealBounds for the current position and
 * size; OriginalBounds, padding, visibility and touch-down state complete the contract.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using WordSlide.Utils;

namespace WordSlide
{
    interface IPositionable
    {
  
        Rectangle Bounds { get; set; }
        Rectangle OriginalBounds { get; set; }
        Rectangle RealBounds { get; set; }

        DrawingUtils.Padding Padding { get; set; }

        bool IsVisible { get; set; }
        bool HasTouchDown { get; set; }

        void AnimateIn();
        void AnimateOut();
        void SetOriginalBounds(Rectangle bounds);
        void HandleInput(TouchLocation touchLocation);
        void Update(GameTime gameTime);
        void Draw(GameTime gameTime, SpriteBatch spriteBatch);
    }
}

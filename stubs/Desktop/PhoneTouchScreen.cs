// Stand-in for the phone's touch screen on the desktop (DesktopGL host part, not game code):
// DesktopGL feeds nothing into TouchPanel, so each frame this turns the mouse's left button into
// one finger's Pressed / Moved / Released touch events. The pointer comes from SDL's window mouse
// state: Mouse.GetState() (SDL's global state) keeps the press position under X while the button is held.

using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace WordSlide.Desktop
{
    internal sealed class PhoneTouchScreen : GameComponent
    {
        private const int TouchId = 1;

        // TouchPanel's internal static AddEvent(int, TouchLocationState, Vector2); the name alone is ambiguous.
        private static readonly MethodInfo addEvent =
            typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.Static | BindingFlags.NonPublic, null,
                new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) }, null)
            ?? throw new MissingMethodException(nameof(TouchPanel), "AddEvent(int, TouchLocationState, Vector2)");

        // MonoGame's internal Sdl.Mouse.GetState: SDL_GetMouseState(out x, out y), returning the button mask (left = 1).
        private static readonly Delegate getMouseState =
            (Delegate)typeof(Game).Assembly.GetType("Sdl+Mouse")?.GetField("GetState")?.GetValue(null)
            ?? throw new MissingFieldException("Sdl+Mouse", "GetState");

        private bool wasPressed;
        private Vector2 lastPosition;

        public PhoneTouchScreen(Game game) : base(game) { }

        public override void Update(GameTime gameTime)
        {
            var xy = new object[] { 0, 0 };
            var pressed = (Convert.ToInt32(getMouseState.DynamicInvoke(xy)) & 1) != 0;
            var position = new Vector2((int)xy[0], (int)xy[1]);

            if (pressed && !wasPressed)
            {
                AddEvent(TouchLocationState.Pressed, position);
            }
            else if (pressed && position != lastPosition)
            {
                AddEvent(TouchLocationState.Moved, position);
            }
            else if (!pressed && wasPressed)
            {
                AddEvent(TouchLocationState.Released, position);
            }

            wasPressed = pressed;
            lastPosition = position;
            base.Update(gameTime);
        }

        private static void AddEvent(TouchLocationState state, Vector2 position)
        {
            addEvent.Invoke(null, new object[] { TouchId, state, position });
        }
    }
}

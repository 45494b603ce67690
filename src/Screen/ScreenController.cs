/*
 * Keeps the stack of open screens and routes each frame to it. Update passes touch input and the
 * update only to the top screen, then updates the HUD. Draw paints the topmost full screen and any
 * overlays above it, with the HUD just over the full screen and particles over everything. Adding
 * and removing screens also keeps animations, particles and the sound in-game flag in step.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using System.Collections.Generic;
using System.Linq;
using WordSlide.Animation;
using WordSlide.Common;
using WordSlide.Hud;
using WordSlide.Particles;
using WordSlide.Sound;

namespace WordSlide.Screen
{
    internal static class ScreenController
    {
        internal static HudController HudController = new HudController();

        private static readonly Stack<ScreenBase> screens = new Stack<ScreenBase>();

        private static void HandleInput()
        {
            TouchCollection touchState = TouchPanel.GetState();
            GetTopScreen().HandleInput(touchState);
        }

        internal static void AddScreen(ScreenBase screen)
        {
            if (screen.IsFullScreen)
            {
                AnimationController.Clear();
            }
            screens.Push(screen);
            screen.GeneratePortraitGraphics();
            SoundController.IsInGame = screen is GameCore.GameScreen;
        }

        internal static void RemoveScreen()
        {
            // The bottom screen is never removed.
            if (screens.Count() != 1)
            {
                bool wasFullScreen = screens.Peek().IsFullScreen;
                screens.Peek().IsDying = true;
                screens.Pop();
                // BecameTop is called only when the removed screen was full screen, so closing an
                // overlay does not call it on the screen beneath.
                if (wasFullScreen)
                {
                    GetTopScreen().BecameTop();
                }
                ParticleController.Clear();
                SoundController.IsInGame = screens.Peek() is GameCore.GameScreen;
            }
        }

        internal static void RemoveGameScreens()
        {
            while (screens.Peek() is GameCore.GameScreen)
            {
                RemoveScreen();
            }
        }

        internal static bool IsTopScreen(ScreenBase screen)
        {
            return screens.Peek() == screen;
        }

        internal static ScreenBase GetTopScreen()
        {
            return screens.Peek();
        }

        internal static Stack<ScreenBase> GetDeepScreens()
        {
            // Stack enumeration runs top first. Dropping the top and reversing before building the
            // new stack keeps the original order, with the next screen down on top.
            return new Stack<ScreenBase>(screens.Where(screen => !IsTopScreen(screen)).Reverse());
        }

        internal static void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            ScreenBase[] reverseArray = screens.ToArray();
            List<ScreenBase> screensToDraw = new List<ScreenBase>();
            for (int i = 0; i < reverseArray.Length; i++)
            {
                bool isTop = true;
                // A screen is drawn only if no screen above it is full screen.
                for (int j = i - 1; j >= 0; j--)
                {
                    if (reverseArray[j].IsFullScreen)
                    {
                        isTop = false;
                    }
                }
                if (isTop)
                {
                    screensToDraw.Add(reverseArray[i]);
                }
            }
            // ToArray lists the top screen first. For example, [dialog, game, home] with game and
            // home full screen keeps dialog and game, and reversing draws game and then dialog.
            screensToDraw.Reverse();
            // Last throws unless at least one drawn screen is full screen.
            ScreenBase fullScreen = screensToDraw.Last(s => s.IsFullScreen);

            foreach (ScreenBase screen in screensToDraw)
            {
                screen.Draw(gameTime, spriteBatch);
                if (screen == fullScreen)
                {
                    HudController.Draw(gameTime, spriteBatch);
                }
            }
            ParticleController.Draw(spriteBatch);
        }

        internal static void Update(GameTime gameTime)
        {
            HandleInput();
            GetTopScreen().Update(gameTime);
            HudController.Update(gameTime);
        }
    }
}

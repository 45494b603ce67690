/*
 * Keeps one global list of running animations and drives them from the game loop. Adding an
 * animation first removes any other animation on the same positionable, so each target has at most
 * one at a time. Update advances each animation, and once it is finished, fires its callback and
 * then removes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using WordSlide.Animation.Animations;

namespace WordSlide.Animation
{
    internal static class AnimationController
    {
        private static List<AnimationBase> animations = new List<AnimationBase>();

        internal static void AddAnimation(AnimationBase animation)
        {
            Clear(animation.Positionable);
            animations.Add(animation);
        }

        internal static void Clear()
        {
            animations.Clear();
        }

        internal static void Clear(IPositionable positionable)
        {
            animations.RemoveAll(animation => animation.Positionable == positionable);
        }

        internal static bool IsAnimating(IPositionable positionable)
        {
            return animations.Any(animation => animation.Positionable == positionable);
        }

        internal static bool IsAnimating()
        {
            return animations.Count() != 0;
        }

        internal static void Update(GameTime gameTime)
        {
            // Iterating over a copy lets finished callbacks add or clear animations safely; an
            // animation added during this loop first runs on the next Update.
            foreach (var animation in animations.ToArray())
            {
                animation.Update(gameTime);

                if (animation.IsFinished)
                {
                    animation.AnimationFinished?.Invoke();
                    animations.Remove(animation);
                }
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;

namespace WordSlide.Utils {
    /// <summary>
    /// One shared random source for the whole game.
    /// </summary>
    static class RandomUtils {
        internal static readonly Random Rand = new Random();

        internal static T GetRandomElement<T>(List<T> list) {
            return list[Rand.Next(list.Count)];
        }

        internal static float RandomFloatBetween(float min, float max) {
            return min + (float)Rand.NextDouble() * (max - min);
        }

        internal static bool CoinToss() {
            return Rand.Next(2) == 0;
        }

        /// <summary>
        /// The same items in random order.
        /// </summary>
        internal static IEnumerable<T> Shuffle<T>(this List<T> items) {
            return items.OrderBy(item => Rand.Next());
        }
    }
}

using System;

namespace WordSlide.Utils {
    static class NumberUtils {
        /// <summary>
        /// Whole seconds since 1970 for the given local or universal time.
        /// </summary>
        internal static int ConvertToEpoch(DateTime time) {
            return (int)new DateTimeOffset(time).ToUnixTimeSeconds();
        }

        /// <summary>
        /// For example 45 gives "45s" and 125 gives "2m 5s".
        /// </summary>
        internal static string SecondsToTimeString(int seconds) {
            int minutes = seconds / 60;
            return minutes > 0 ? $"{minutes}m {seconds % 60}s" : $"{seconds}s";
        }
    }
}

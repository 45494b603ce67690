using System;

namespace WordSlide.Utils {
    static class EnumUtils {
        internal static T ParseEnumValue<T>(string value) where T : struct, Enum {
            return (T)Enum.Parse(typeof(T), value);
        }

        /// <summary>
        /// The value declared after this one; the last wraps to the first.
        /// </summary>
        internal static T GetNextEnumValue<T>(this T value) where T : struct, Enum {
            T[] values = (T[])Enum.GetValues(typeof(T));
            int next = Array.IndexOf(values, value) + 1;
            return values[next % values.Length];
        }
    }
}

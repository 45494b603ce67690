/*
 * Maps the player's current theme and a colour role to a fixed colour. GetColour reads the theme
 * from the player on every call, so a theme change shows on the next lookup with no refresh step.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;

namespace WordSlide.Utils {
    static class ColourUtils {
        /// <summary>
        /// Each role needs an entry per theme in themeMap, or GetColour throws for it.
        /// </summary>
        internal enum ColourType {
            BACKGROUND,
            BACKGROUND_ITEM,
            TRANSLUCENT,
            LOCKED,
            ACCENT,
            PRIMARY,
            PRIMARY_DARK,
            PRIMARY_DARKEST,
            PRIMARY_TEXT,
            NORMAL_TILE,
            NORMAL_TILE_TEXT,
            ACCENT_TEXT
        }
        /// <summary>
        /// Black at alpha 200 of 255, the same in every theme.
        /// </summary>
        internal static readonly Color ShadowColour = Color.FromNonPremultiplied(0, 0, 0, 200);

        internal static Color GetColour(ColourType type) {
            // The dictionary indexer throws KeyNotFoundException for a theme and role pair with no
            // entry.
            return themeMap[(GameRoot.Instance.Player.Theme, type)];
        }

        /// <summary>
        /// Keyed by a (theme, role) tuple, with LIGHT and DARK each holding an entry for all 12
        /// ColourType values. Only BACKGROUND, BACKGROUND_ITEM and NORMAL_TILE differ between the
        /// two themes. The others, such as PRIMARY, ACCENT and both text colours, are identical.
        /// Values are non-premultiplied red, green, blue and alpha from 0 to 255.
        /// </summary>
        static Dictionary<(Data.Player.ThemeType, ColourType), Color> themeMap = new Dictionary<(Data.Player.ThemeType, ColourType), Color>() {
            {(Data.Player.ThemeType.LIGHT, ColourType.BACKGROUND), Color.FromNonPremultiplied(195, 231, 237, 255)},
            {(Data.Player.ThemeType.LIGHT, ColourType.BACKGROUND_ITEM), Color.FromNonPremultiplied(50, 50, 50, 255)},
            {(Data.Player.ThemeType.LIGHT, ColourType.TRANSLUCENT), Color.FromNonPremultiplied(16, 104, 120, 240)},
            {(Data.Player.ThemeType.LIGHT, ColourType.LOCKED), Color.FromNonPremultiplied(0, 0, 0, 150)},
            {(Data.Player.ThemeType.LIGHT, ColourType.NORMAL_TILE), Color.FromNonPremultiplied(255, 255, 255, 255)},
            {(Data.Player.ThemeType.LIGHT, ColourType.NORMAL_TILE_TEXT), Color.FromNonPremultiplied(16, 104, 120, 255)},
            {(Data.Player.ThemeType.LIGHT, ColourType.PRIMARY), Color.FromNonPremultiplied(60, 147, 163, 255)},
            {(Data.Player.ThemeType.LIGHT, ColourType.PRIMARY_DARK), Color.FromNonPremultiplied(36, 129, 146, 255)},
            {(Data.Player.ThemeType.LIGHT, ColourType.PRIMARY_DARKEST), Color.FromNonPremultiplied(12, 78, 90, 255)},
            {(Data.Player.ThemeType.LIGHT, ColourType.ACCENT), Color.FromNonPremultiplied(237, 143, 54, 255)},
            {(Data.Player.ThemeType.LIGHT, ColourType.PRIMARY_TEXT), Color.FromNonPremultiplied(255, 248, 239, 255)},
            {(Data.Player.ThemeType.LIGHT, ColourType.ACCENT_TEXT), Color.FromNonPremultiplied(255, 248, 239, 255)},
            {(Data.Player.ThemeType.DARK, ColourType.BACKGROUND), Color.FromNonPremultiplied(25, 25, 25, 255)},
            {(Data.Player.ThemeType.DARK, ColourType.BACKGROUND_ITEM), Color.FromNonPremultiplied(255, 248, 239, 255)},
            {(Data.Player.ThemeType.DARK, ColourType.TRANSLUCENT), Color.FromNonPremultiplied(16, 104, 120, 240)},
            {(Data.Player.ThemeType.DARK, ColourType.LOCKED), Color.FromNonPremultiplied(0, 0, 0, 150)},
            {(Data.Player.ThemeType.DARK, ColourType.NORMAL_TILE), Color.FromNonPremultiplied(255, 248, 239, 255)},
            {(Data.Player.ThemeType.DARK, ColourType.NORMAL_TILE_TEXT), Color.FromNonPremultiplied(16, 104, 120, 255)},
            {(Data.Player.ThemeType.DARK, ColourType.PRIMARY), Color.FromNonPremultiplied(60, 147, 163, 255)},
            {(Data.Player.ThemeType.DARK, ColourType.PRIMARY_DARK), Color.FromNonPremultiplied(36, 129, 146, 255)},
            {(Data.Player.ThemeType.DARK, ColourType.PRIMARY_DARKEST), Color.FromNonPremultiplied(12, 78, 90, 255)},
            {(Data.Player.ThemeType.DARK, ColourType.ACCENT), Color.FromNonPremultiplied(237, 143, 54, 255)},
            {(Data.Player.ThemeType.DARK, ColourType.PRIMARY_TEXT), Color.FromNonPremultiplied(255, 248, 239, 255)},
            {(Data.Player.ThemeType.DARK, ColourType.ACCENT_TEXT), Color.FromNonPremultiplied(255, 248, 239, 255)}
        };
    }
}

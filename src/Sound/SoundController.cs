/*
 * Loads one sound effect per SoundType and plays them by type when the player's sound setting is
 * on. Load must run before Play, because Play searches the loaded list and plays nothing when no
 * effect matches.
 */
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace WordSlide.Sound {
    static class SoundController {
        internal enum SoundType {
            GAME_WON,
            MENU_OPTION,
            SPECIAL_POWER,
            TILE_DOWN,
            TILE_UP,
            CHEER
        }
        private const string ROOT = "Sound/";
        private static List<SoundEffect> soundEffects = new List<SoundEffect>();

        private struct PlaybackAttrs {
            internal const float VOLUME = 0.5f;
            internal const float PITCH = 0.0f;
            internal const float PAN = 0.0f;
        }
        private const int FADE_TIME_MILLIS = 1000;
        internal static bool IsInGame;

        internal static void Load(ContentManager contentManager) {
            foreach (SoundType type in System.Enum.GetValues(typeof(SoundType))) {
                // The asset path is the folder prefix plus the lowercased enum name, e.g.
                // Sound/tile_down for TILE_DOWN. The list keeps enum order.
                soundEffects.Add(contentManager.Load<SoundEffect>(ROOT + type.ToString().ToLower()));
            }
        }

        internal static void Play(SoundType type) {
            if (GameRoot.Instance.Player.IsSoundOn) {
                // Picks the first loaded effect whose Name contains the lowercased type name, and
                // plays it at half volume with no pitch shift or pan.
                soundEffects.FirstOrDefault(sound => sound.Name.Contains(type.ToString().ToLower()))?
                    .Play(PlaybackAttrs.VOLUME, PlaybackAttrs.PITCH, PlaybackAttrs.PAN);
            }
        }
    }
}

using Microsoft.Xna.Framework.Graphics;

namespace WordSlide.Settings
{
    /// <summary>
    /// One settings row. The text is read on every draw, so a toggled row shows its new state at
    /// once.
    /// </summary>
    class SettingsItem
    {
        internal enum ItemType
        {
            SOUND,
            THEME,
            TUTORIAL,
            FACEBOOK,
            VERSION
        }

        internal ItemType Type;
        /// <summary>
        /// Null for rows drawn as text only.
        /// </summary>
        internal Texture2D Icon;
        private readonly string versionText;

        internal string Text
        {
            get
            {
                switch (Type)
                {
                    case ItemType.SOUND:
                        return GameRoot.Instance.Player.IsSoundOn ? "sound: on" : "sound: off";
                    case ItemType.THEME:
                        return $"theme: {GameRoot.Instance.Player.Theme.ToString().ToLower()}";
                    case ItemType.TUTORIAL:
                        return "tutorial";
                    case ItemType.FACEBOOK:
                        return "facebook";
                    default:
                        return versionText;
                }
            }
        }

        internal SettingsItem(ItemType type, Texture2D icon = null)
        {
            Type = type;
            Icon = icon;
            if (type == ItemType.VERSION)
            {
                versionText = $"version {GameRoot.Instance.Platform.GetVersionInfo()}";
            }
        }
    }
}

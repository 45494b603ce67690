/*
 * Loads the game's art into static properties that views read when drawing. Load must run once,
 * after the graphics device exists and before any property or GetCategoryImage is used. It loads
 * the common textures, the debug font and a code-built one-pixel texture, then a name-to-image map
 * for word categories. Each asset path is a root folder plus a file name. GetCategoryImage looks a
 * category up in that map and falls back to the plain tile texture.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace WordSlide.Content
{
	internal static class AssetController
	{
		/// <summary>
		/// Static initialisers run in textual order, so ART_ROOT is set before the three roots
		/// built from it; moving it below them would give roots without "Art/", because joining a
		/// null string acts as joining an empty one.
		/// </summary>
		private static string ART_ROOT = "Art/";
		private static string FONT_ROOT = ART_ROOT + "Font/";
		private static string COMMON_ROOT = ART_ROOT + "Common/";
		private static string CATEGORY_ROOT = ART_ROOT + "Category/";

		/// <summary>
		/// Every asset property stays null until Load runs, and only Load assigns them.
		/// </summary>
		internal static Texture2D ArrowRight { get; private set; }

		internal static Texture2D Back { get; private set; }

		internal static Texture2D Button { get; private set; }

		/// <summary>
		/// Holds four confetti textures at indexes 0 to 3, in the order confetti_1 to confetti_4.
		/// </summary>
		internal static List<Texture2D> Confetti { get; private set; }

		internal static Texture2D DailyHints { get; private set; }

		internal static SpriteFont Debug { get; private set; }

		internal static Texture2D Facebook { get; private set; }

		internal static Texture2D Finger { get; private set; }

		internal static Texture2D Hint { get; private set; }

		internal static Texture2D Hints10 { get; private set; }

		internal static Texture2D Hints25 { get; private set; }

		internal static Texture2D Hints60 { get; private set; }

		internal static Texture2D Hints100 { get; private set; }

		internal static Texture2D Lock { get; private set; }

		internal static Texture2D Music { get; private set; }

		internal static Texture2D NextLevel { get; private set; }

		internal static Texture2D NewHint { get; private set; }

		internal static Texture2D Pixel { get; private set; }

		internal static Texture2D Replay { get; private set; }

		internal static Texture2D Settings { get; private set; }

		internal static Texture2D Sound { get; private set; }

		internal static Texture2D Star { get; private set; }

		internal static Texture2D Store { get; private set; }

		internal static Texture2D Tick { get; private set; }

		internal static Texture2D Tile { get; private set; }

		internal static Texture2D TileMask { get; private set; }

		internal static Texture2D Tutorial { get; private set; }

		/// <summary>
		/// Stays null until Load, so calling GetCategoryImage earlier throws
		/// NullReferenceException.
		/// </summary>
		private static Dictionary<string, Texture2D> categoryImages;

		internal static void Load(ContentManager contentManager)
		{
			// Paths are a root plus a name, so COMMON_ROOT + "arrow_right" gives
			// "Art/Common/arrow_right"; a missing asset makes ContentManager.Load throw
			// ContentLoadException, and every property after it stays unset.
			ArrowRight = contentManager.Load<Texture2D>(COMMON_ROOT + "arrow_right");
			Back = contentManager.Load<Texture2D>(COMMON_ROOT + "back");
			Button = contentManager.Load<Texture2D>(COMMON_ROOT + "button");
			Confetti = new List<Texture2D>{ contentManager.Load<Texture2D>(COMMON_ROOT + "confetti_1"), contentManager.Load<Texture2D>(COMMON_ROOT + "confetti_2"),
				contentManager.Load<Texture2D>(COMMON_ROOT + "confetti_3"), contentManager.Load<Texture2D>(COMMON_ROOT + "confetti_4") };
			DailyHints = contentManager.Load<Texture2D>(COMMON_ROOT + "daily_hints");
			Debug = contentManager.Load<SpriteFont>(FONT_ROOT + "debug");
			Facebook = contentManager.Load<Texture2D>(COMMON_ROOT + "facebook");
			Finger = contentManager.Load<Texture2D>(COMMON_ROOT + "finger");
			Hint = contentManager.Load<Texture2D>(COMMON_ROOT + "hint");
			Hints10 = contentManager.Load<Texture2D>(COMMON_ROOT + "hints_10");
			Hints25 = contentManager.Load<Texture2D>(COMMON_ROOT + "hints_25");
			Hints60 = contentManager.Load<Texture2D>(COMMON_ROOT + "hints_60");
			Hints100 = contentManager.Load<Texture2D>(COMMON_ROOT + "hints_200");
			Lock = contentManager.Load<Texture2D>(COMMON_ROOT + "lock");
			Music = contentManager.Load<Texture2D>(COMMON_ROOT + "music");
			NextLevel = contentManager.Load<Texture2D>(COMMON_ROOT + "next_level");
			NewHint = contentManager.Load<Texture2D>(COMMON_ROOT + "new_hint");
			// Builds a 1x1 white texture in code; drawing it stretched over a rectangle with a
			// tint gives a solid block of that colour, as DailyHintsExplanationView does for its
			// background.
			Pixel = new Texture2D(GameRoot.Instance.GraphicsDevice, 1, 1);
			Pixel.SetData(new [] { Color.White });
			Replay = contentManager.Load<Texture2D>(COMMON_ROOT + "replay");
			Sound = contentManager.Load<Texture2D>(COMMON_ROOT + "sound");
			Star =  contentManager.Load<Texture2D>(COMMON_ROOT + "star");
			Store = contentManager.Load<Texture2D>(COMMON_ROOT + "store");
			Settings = contentManager.Load<Texture2D>(COMMON_ROOT + "settings");
			Tick = contentManager.Load<Texture2D>(COMMON_ROOT + "tick");
			Tile = contentManager.Load<Texture2D>(COMMON_ROOT + "tile");
			TileMask = contentManager.Load<Texture2D>(COMMON_ROOT + "tile_mask");
			Tutorial = contentManager.Load<Texture2D>(COMMON_ROOT + "tutorial");

			// Category images load last, so they exist only if every common asset above loaded
			// first.
			categoryImages = BuildCategoryDictionary(contentManager);
		}

		/// <summary>
		/// The dictionary's default comparer is case-sensitive: "BEACH" returns the beach image,
		/// while "Beach" or an unknown name returns Tile; a null category makes ContainsKey throw
		/// ArgumentNullException.
		/// </summary>
		internal static Texture2D GetCategoryImage(string category)
		{
			if (!categoryImages.ContainsKey(category))
			{
				return Tile;
			}
			return categoryImages[category];
		}

		/// <summary>
		/// Keys are upper-case display names with their spaces, commas and ampersands, each paired
		/// with a lower-case underscored asset under CATEGORY_ROOT; Add throws ArgumentException on
		/// a duplicate key, so each name may appear only once.
		/// </summary>
		private static Dictionary<string, Texture2D> BuildCategoryDictionary(ContentManager cm)
		{
			Dictionary<string, Texture2D> d = new Dictionary<string, Texture2D>();
			d.Add("BEACH", cm.Load<Texture2D>(CATEGORY_ROOT + "beach"));
			d.Add("BIRDS", cm.Load<Texture2D>(CATEGORY_ROOT + "birds"));
			d.Add("BODY", cm.Load<Texture2D>(CATEGORY_ROOT + "body"));
			d.Add("BOYS NAMES", cm.Load<Texture2D>(CATEGORY_ROOT + "boys_names"));
			d.Add("BUILDINGS", cm.Load<Texture2D>(CATEGORY_ROOT + "buildings"));
			d.Add("CAPITAL CITIES", cm.Load<Texture2D>(CATEGORY_ROOT + "capital_cities"));
			d.Add("CLOTHES & FASHION", cm.Load<Texture2D>(CATEGORY_ROOT + "clothes_and_fashion"));
			d.Add("COLOURS", cm.Load<Texture2D>(CATEGORY_ROOT + "colours"));
			d.Add("COUNTRIES", cm.Load<Texture2D>(CATEGORY_ROOT + "countries"));
			d.Add("CRIME", cm.Load<Texture2D>(CATEGORY_ROOT + "crime"));
			d.Add("CREEPY CRAWLIES", cm.Load<Texture2D>(CATEGORY_ROOT + "creepy_crawlies"));
			d.Add("FARMING & AGRICULTURE", cm.Load<Texture2D>(CATEGORY_ROOT + "farming_and_agriculture"));
			d.Add("FRUIT AND VEG", cm.Load<Texture2D>(CATEGORY_ROOT + "fruit_and_veg"));
			d.Add("GEOGRAPHY", cm.Load<Texture2D>(CATEGORY_ROOT + "geography"));
			d.Add("GIRLS NAMES", cm.Load<Texture2D>(CATEGORY_ROOT + "girls_names"));
			d.Add("HOBBIES, GAMES & PASTIMES", cm.Load<Texture2D>(CATEGORY_ROOT + "hobbies_games_and_pastimes"));
			d.Add("HOSPITAL", cm.Load<Texture2D>(CATEGORY_ROOT + "hospital"));
			d.Add("HOUSE", cm.Load<Texture2D>(CATEGORY_ROOT + "house"));
			d.Add("JOBS", cm.Load<Texture2D>(CATEGORY_ROOT + "jobs"));
			d.Add("KITCHEN", cm.Load<Texture2D>(CATEGORY_ROOT + "kitchen"));
			d.Add("MAMMALS", cm.Load<Texture2D>(CATEGORY_ROOT + "mammals"));
			d.Add("MEAT", cm.Load<Texture2D>(CATEGORY_ROOT + "meat"));
			d.Add("MUSICAL INSTRUMENTS", cm.Load<Texture2D>(CATEGORY_ROOT + "musical_instruments"));
			d.Add("OUT OF THIS WORLD", cm.Load<Texture2D>(CATEGORY_ROOT + "out_of_this_world"));
			d.Add("PLANTS, SHRUBS & TREES", cm.Load<Texture2D>(CATEGORY_ROOT + "plants_shrubs_and_trees"));
			d.Add("SAILING & BOATS", cm.Load<Texture2D>(CATEGORY_ROOT + "sailing_and_boats"));
			d.Add("SWEETS & DESSERTS", cm.Load<Texture2D>(CATEGORY_ROOT + "sweets_and_desserts"));
			d.Add("TOOLS", cm.Load<Texture2D>(CATEGORY_ROOT + "tools"));
			d.Add("TRANSPORT", cm.Load<Texture2D>(CATEGORY_ROOT + "transport"));
			d.Add("WEATHER", cm.Load<Texture2D>(CATEGORY_ROOT + "weather"));
			d.Add("ZOO", cm.Load<Texture2D>(CATEGORY_ROOT + "zoo"));
			return d;
		}
	}
}

/*
 * Acts as the MonoGame entry point and as the global instance that other classes read through
 * Instance. The constructor loads the player from the database, adjusts some stored player flags,
 * may start a sale, and sets up a full-screen portrait display. LoadContent loads fonts, textures
 * and sounds before adding screens: the home screen first, then the daily hints and tutorial
 * screens when needed. Each frame, Update advances animations, then particles, then screens. Draw
 * clears to the background colour and renders all screens inside one SpriteBatch Begin/End pair.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using WordSlide.Animation;
using WordSlide.Content;
using WordSlide.Data;
using WordSlide.DailyHints;
using WordSlide.Home;
using WordSlide.Particles;
using WordSlide.Screen;
using WordSlide.Sound;
using WordSlide.Tutorial;
using WordSlide.Utils;

namespace WordSlide {
    public class GameRoot : Game {
        /// <summary>
        /// Assigned as the first step of the constructor because controllers and views read screen
        /// size and bounds through this instance.
        /// </summary>
        internal static GameRoot Instance { get; private set; }

        internal const float SALE_MODIFIER = 1.75f;
        /// <summary>
        /// Next(CHANCE_SALE) returns 0 to 3, so a launch with no running sale starts one with a
        /// chance of 1 in 4.
        /// </summary>
        private const int CHANCE_SALE = 4;

        internal IPlatform Platform;

        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        internal DatabaseHelper Db;
        internal Player Player;

        /// <summary>
        /// This reads the graphics device, so it, ScreenSize and ScreenBounds only work once the
        /// GraphicsDeviceManager has created the device.
        /// </summary>
        internal Viewport Viewport { get { return graphics.GraphicsDevice.Viewport; } }

        internal Vector2 ScreenSize { get { return new Vector2(Viewport.Width, Viewport.Height); } }
        internal Rectangle ScreenBounds { get { return Viewport.Bounds; } }

        /// <summary>
        /// A sale counts as active only while the remaining seconds are above zero.
        /// </summary>
        internal bool IsSaleOn { get { return Player.SecondsLeftInSale > 0; } }

        internal GameRoot(IPlatform platform) {
            Instance = this;
            Platform = platform;
            Content.RootDirectory = "Content";

            Db = new DatabaseHelper();
            Player = Db.GetPlayer();
            // A player with no stored rating name is given the LATER rating status.
            if (Player.RatingName == null) {
                Player.SetRatingStatus(Player.RatingType.LATER);
            }
            // A true ShouldSeeAds flag is turned off and saved straight away on every launch where
            // it is found set.
            if (Player.ShouldSeeAds) {
                Player.ShouldSeeAds = false;
                Player.Save();
            }
            if (!IsSaleOn && RandomUtils.Rand.Next(CHANCE_SALE) == 0) {
                Player.StartSale();
            }

            graphics = new GraphicsDeviceManager(this);
            // The display is locked to portrait, which the portrait layout code throughout the
            // views expects.
            graphics.SupportedOrientations = DisplayOrientation.Portrait;
            graphics.IsFullScreen = true;
            graphics.ApplyChanges();
        }

        private void DrawDebug(GameTime gameTime) {
            SpriteFont font = AssetController.Debug;

            // The frame rate is derived from the last frame's duration and rounded up. For
            // example, 0.03s gives 33.3, shown as 34fps.
            int fps = (int)Math.Ceiling(1 / gameTime.ElapsedGameTime.TotalSeconds);
            string text = $"{fps}fps";
            spriteBatch.DrawString(font, text, Vector2.Zero, Color.White);
        }

        protected override void Initialize() {
            base.Initialize();
        }

        protected override void LoadContent() {
            // Load
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Assets are loaded before any screen is built, because screens draw with
            // AssetController fonts and textures.
            AssetController.Load(Content);
            SoundController.Load(Content);


            // Push root
            ScreenController.AddScreen(new HomeScreen());

            // Check for daily hints and whether this is the first play
            if (Player.AreFreeHintsNeeded) {
                // Daily hints and the tutorial are added after the home screen, in that order.
                ScreenController.AddScreen(new DailyHintsScreen());
            }
            if (Player.IsFirstPlay) {
                ScreenController.AddScreen(new TutorialScreen());
            }
            // The play count is incremented only after IsFirstPlay has been checked, so the very
            // first launch still gets the tutorial.
            Player.IncrementPlayCount();

        }

        protected override void UnloadContent() {

        }

        protected override void Update(GameTime gameTime) {
            base.Update(gameTime);

            // Animations and particles advance before the screens, so screens see this frame's
            // animation values.
            AnimationController.Update(gameTime);
            ParticleController.Update(gameTime);
            ScreenController.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime) {
            GraphicsDevice.Clear(ColourUtils.GetColour(ColourUtils.ColourType.BACKGROUND));

            // All screens share one batch; with the default Begin, sprites appear in the order
            // they are drawn.
            spriteBatch.Begin();

            ScreenController.Draw(gameTime, spriteBatch);

            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}

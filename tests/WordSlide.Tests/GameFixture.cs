using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using WordSlide.Android;
using WordSlide.Animation;
using WordSlide.Data;
using WordSlide.Desktop;
using WordSlide.GameCore;
using WordSlide.Hud;
using WordSlide.Screen;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WordSlide.Tests
{
    /// <summary>
    /// One game for the whole run, as Program starts it, with its home folder (and so its
    /// database) in a fresh temporary folder. Everything that touches the game runs on the one
    /// thread that owns its window and GL context.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        internal readonly string Home = Path.Combine(Path.GetTempPath(), "wordslide-tests-" + Guid.NewGuid());
        internal GameRoot Game;
        internal int PlayCountAfterFirstFrame;
        internal string[] ScreensAfterFirstFrame;

        public GameFixture()
        {
            // ActivityMain keeps the database in the home folder's Documents folder.
            Directory.CreateDirectory(Path.Combine(Home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", Home);
            new Thread(() => { foreach (var action in work.GetConsumingEnumerable()) action(); }) { IsBackground = true }.Start();
            Run(() =>
            {
                Game = new GameRoot(new ActivityMain());
                Game.Components.Add(new PhoneScreen(Game));
                Game.Components.Add(new PhoneTouchScreen(Game));
                Game.RunOneFrame();
                PlayCountAfterFirstFrame = Game.Player.PlayCount;
                ScreensAfterFirstFrame = ScreenController.GetDeepScreens().Prepend(ScreenController.GetTopScreen()).Select(s => s.GetType().Name).ToArray();
            });
        }

        internal void Run(Action action)
        {
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                work.Add(() => { try { action(); } catch (Exception e) { error = e; } done.Set(); });
                done.Wait();
            }
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        internal T Run<T>(Func<T> func)
        {
            T result = default;
            Run(() => { result = func(); });
            return result;
        }

        public void Dispose()
        {
            work.CompleteAdding();
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }

    /// <summary>
    /// Drives the running game the way its loop does: touches go to the top screen as
    /// ScreenController hands them on, time goes through the controllers' own Update.
    /// </summary>
    static class Play
    {
        internal static ScreenBase Top => ScreenController.GetTopScreen();

        internal static T Controller<T>(ScreenBase screen) where T : ControllerBase =>
            (T)typeof(ScreenBase).GetField("Controller", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);

        internal static System.Collections.Generic.List<ViewContainerBase> Containers(ControllerBase controller) =>
            (System.Collections.Generic.List<ViewContainerBase>)typeof(ControllerBase).GetField("ViewContainers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller);

        internal static T View<T>(ControllerBase controller, Func<T, bool> match = null) where T : IPositionable =>
            Containers(controller).SelectMany(c => c.Positionables).OfType<T>().First(v => match == null || match(v));

        internal static void Touch(TouchLocationState state, Vector2 position) =>
            Top.HandleInput(new TouchCollection(new[] { new TouchLocation(1, state, position) }));

        internal static void Tap(IPositionable view)
        {
            Settle();
            Vector2 centre = view.Bounds.Center.ToVector2();
            Touch(TouchLocationState.Pressed, centre);
            Touch(TouchLocationState.Released, centre);
        }

        internal static void Drag(IPositionable from, IPositionable to)
        {
            Settle();
            Touch(TouchLocationState.Pressed, from.Bounds.Center.ToVector2());
            Touch(TouchLocationState.Released, to.Bounds.Center.ToVector2());
        }

        /// <summary>
        /// Runs animations (and their delays) to their end.
        /// </summary>
        internal static void Settle()
        {
            for (int i = 0; i < 10 && AnimationController.IsAnimating(); i++)
                AnimationController.Update(Elapsed(3000));
        }

        internal static GameTime Elapsed(int millis) => new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(millis));

        internal static void Update(int millis) => Top.Update(Elapsed(millis));

        internal static Player Player => GameRoot.Instance.Player;

        /// <summary>
        /// Back to the home screen at the bottom of the stack, its rows rebuilt.
        /// </summary>
        internal static void Home()
        {
            while (ScreenController.GetDeepScreens().Count > 0)
                ScreenController.RemoveScreen();
            Top.BecameTop();
            Settle();
        }

        internal static T Hud<T>() where T : HudComponentView => ScreenController.HudController.HudContainer.AllComponents.OfType<T>().First();

        internal static GameController OpenLevel(int number)
        {
            Home();
            ScreenController.AddScreen(new GameScreen(GameRoot.Instance.Db.GetLevel(number)));
            Settle();
            return Controller<GameController>(Top);
        }

        /// <summary>
        /// Reveals every tile of the open level, then lets the game see it solved.
        /// </summary>
        internal static void SolveLevel(GameController controller, int number)
        {
            Grid grid = GameRoot.Instance.Db.GetLevel(number).Grid;
            foreach (Tile tile in grid.Tiles.Where(t => t.IsOnSolutionPath && !t.IsLocked).ToList())
                grid.SolveTile(tile);
            controller.Update(Elapsed(16));
            Settle();
        }
    }
}

/*
 * Lays out one TileView per grid tile as a centred square board and spawns particles at tile
 * positions for the controller. Tile views are looked up again in Positionables on each access, so
 * the methods always work on the current set.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using WordSlide.Animation.Interpolators;
using WordSlide.Content;
using WordSlide.Particles;
using WordSlide.Screen;
using WordSlide.Utils;

namespace WordSlide.GameCore
{
  internal class GameViewContainer : ViewContainerBase
  {
    private readonly Level level;

    private List<TileView> tileViews
    {
      // Builds a new list on each access.
      get { return Positionables.OfType<TileView>().ToList(); }
    }

    private Grid grid
    {
      get { return level.Grid; }
    }

    internal GameViewContainer(IGameController controller, Level level)
    {
      this.level = level;
      Padding = new DrawingUtils.Padding(0.05f);

      foreach (Tile tile in level.Grid.Tiles)
        Positionables.Add(new TileView(controller, tile));
    }

    internal void CreateStarParticles(Tile tile)
    {
      // First throws if a tile has no view; the constructor adds one for every grid tile.
      Rectangle bounds = tileViews.First(tv => tv.Tile == tile).Bounds;
      Vector2 startPoint = bounds.Center.ToVector2();
      // The star flies from the tile centre to the start point of the progress bar.
      ParticleController.AddParticle(new TowardsParticle(AssetController.Star, startPoint, ScreenBase.ProgressController.StartProgressPoint, 750f, ColourUtils.GetColour(ColourUtils.ColourType.ACCENT), 0f));
    }

    internal void CreateLetterParticles(Tile tile, int delay = 0)
    {
      Rectangle bounds = tileViews.First(tv => tv.Tile == tile).Bounds;
      // Five letter particles burst from the tile centre, each lasting 1500, after the given
      // delay.
      for (int i = 0; i < 5; i++)
        ParticleController.AddParticle(new LetterParticle(tile.CurrentLetter, bounds.Center.ToVector2(), 1500, delay));
    }

    internal void CreateLockedParticles(Tile tile)
    {
      Rectangle bounds = tileViews.First(tv => tv.Tile == tile).Bounds;
      ParticleController.AddParticle(new TextParticle("locked!".ToUpperInvariant(), bounds.Center.ToVector2(), new Vector2(0, -16), (int)(bounds.Width*1.5f), 750, 50) { Interpolator = new AccelerateInterpolator(10f) });
    }


    internal void ToggleUnsolvableTileVisibilities(bool isVisible)
    {
      // Only tiles off the solution path are animated in or out.
      foreach (TileView tileView in tileViews.Where(tv => !tv.Tile.IsOnSolutionPath))
      {
        if (isVisible)
          tileView.AnimateIn();
        else
          tileView.AnimateOut();
      }
    }

    internal void ToggleSolvableHighlight(bool isHighlighted)
    {
      // Locked tiles are left unhighlighted even when they are on the path.
      foreach (TileView tileView in tileViews.Where(tv => tv.Tile.IsOnSolutionPath && !tv.Tile.IsLocked))
      {
        tileView.Tile.IsHighlighted = isHighlighted;
      }
    }

    internal override void GeneratePortraitGraphics()
    {
      // The tile size is the largest square that fits both across and down. Example: bounds of
      // 500x800 with a grid 5 wide and 6 high give min(100,133)=100, so the board is 500x600,
      // centred in the bounds.
      int size = System.Math.Min(Bounds.Width/grid.Width, Bounds.Height/grid.Height);
      int width = grid.Width*size;
      int height = grid.Height*size;

      foreach (TileView view in tileViews)
      {
        Tile tile = view.Tile;
        view.SetOriginalBounds(new Rectangle(Bounds.Center.X - width/2 + tile.Column*size, Bounds.Center.Y - height/2 + tile.Row*size, size, size));
      }
    }
  }
}

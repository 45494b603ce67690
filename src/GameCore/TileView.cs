/*
 * Draws one Tile and handles touches on it. A press goes to the controller's TilePickedUp and a
 * release to TileDroppedOn, and the controller does the move logic. Tiles on the solution path
 * slide in and out on the left; all others use the right. Colours come from the tile's locked,
 * held, highlighted and path state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using WordSlide.Animation;
using WordSlide.Animation.Animations;
using WordSlide.Animation.Interpolators;
using WordSlide.Content;
using WordSlide.Utils;

namespace WordSlide.GameCore {
	class TileView : ViewBase {
		internal Tile Tile;
		readonly IGameController controller;

		internal TileView(IGameController controller, Tile tile) {
			this.controller = controller;
			Tile = tile;
		}

		/// <summary>
		/// Checks run in priority order: locked, then held or highlighted, then on the solution
		/// path, then normal. A locked tile therefore keeps its dark colour even while held.
		/// </summary>
		Color GetBackgroundColour() {
			if (Tile.IsLocked) {
				return ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_DARK);
			}

			if (Tile.IsHeld || Tile.IsHighlighted) {
				return ColourUtils.GetColour(ColourUtils.ColourType.ACCENT);
			}

			if (Tile.IsOnSolutionPath) {
				return ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY);
			}

			return ColourUtils.GetColour(ColourUtils.ColourType.NORMAL_TILE);
		}

		public override void AnimateIn() {
			base.AnimateIn();

			if (Tile.IsOnSolutionPath) {
				AnimationController.AddAnimation(new SlideInLeftAnimation(this, OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.SHORT));
			}
			else {
				AnimationController.AddAnimation(new SlideInRightAnimation(this, OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.SHORT));
			}
		}

		public override void AnimateOut() {
			base.AnimateOut();

			if (Tile.IsOnSolutionPath) {
				AnimationController.AddAnimation(new SlideOutLeftAnimation(this, new DecelerateInterpolator(), AnimationBase.DurationType.SHORT));
			}
			else {
				AnimationController.AddAnimation(new SlideOutRightAnimation(this, new DecelerateInterpolator(), AnimationBase.DurationType.SHORT));
			}
		}

		public override void HandleInput(TouchLocation touchLocation) {
			base.HandleInput(touchLocation);

			if (touchLocation.State == TouchLocationState.Pressed) {
				controller.TilePickedUp(Tile);
			}

			// Press and release are tested separately, so a single touch location triggers at most
			// one of the two calls.
			if (touchLocation.State == TouchLocationState.Released) {
				controller.TileDroppedOn(Tile);
			}
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
			// Hidden views draw nothing, not even their background.
			if (!IsVisible) {
				return;
			}

			spriteBatch.Draw(AssetController.Tile, Bounds, GetBackgroundColour());

			if (Tile.IsLocked) {
				// Locked tiles get an extra darkest-colour mask over the background.
				spriteBatch.Draw(AssetController.TileMask, Bounds, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_DARKEST));
			}

			// Held, highlighted and solution-path tiles use the primary text colour. Other tiles
			// use the normal-tile text colour, whether locked or not.
			DrawText(spriteBatch, AssetController.Debug, Tile.CurrentLetter, Tile.IsHeld || Tile.IsHighlighted || Tile.IsOnSolutionPath ? ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT) : ColourUtils.GetColour(ColourUtils.ColourType.NORMAL_TILE_TEXT), DrawingUtils.Alignment.CENTRE);
		}
	}
}

/*
 * Runs a daily reward mini-game. A 3x3 grid of hidden prizes is shuffled by random pairwise swaps,
 * then the player picks one box and is credited with its value. The constructor builds the nine
 * items, puts them in one DailyHintsViewContainer, and records on the player that the daily hints
 * were shown. Pressing the action view or any item starts the shuffle. Update then hides the
 * values once and calls SwapTwoRandom each frame until the swap limit is reached, when the
 * explanation view appears. ItemSelected pays out only once, and only after every swap animation
 * has ended.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WordSlide.Animation;
using WordSlide.Animation.Animations;
using WordSlide.Animation.Interpolators;
using WordSlide.Content;
using WordSlide.Hud;
using WordSlide.Particles;
using WordSlide.Screen;
using WordSlide.Sound;
using WordSlide.Utils;

namespace WordSlide.DailyHints {
	class DailyHintsController : ControllerBase, IDailyHintsController {
		/// <summary>
		/// Number of completed swaps that ends the shuffle. Attempts dropped because a view is
		/// still moving do not count toward it.
		/// </summary>
		const int TOTAL_SWAP_COUNT = 20;

		/// <summary>
		/// Spans the full screen width and the height left between the bottom of the progress bar
		/// and the HUD. The HUD height is HudController.TOTAL_HEIGHT taken as a fraction of the
		/// screen height.
		/// </summary>
		public override Rectangle Bounds { get; set; } = new Rectangle(0, ScreenBase.ProgressController.Bounds.Bottom, (int) GameRoot.Instance.ScreenSize.X, (int) (GameRoot.Instance.ScreenSize.Y - GameRoot.Instance.ScreenSize.Y * HudController.TOTAL_HEIGHT - ScreenBase.ProgressController.Bounds.Height));

		/// <summary>
		/// True only while the shuffle is running. Set by the first press and cleared by Update
		/// once the swap limit is hit.
		/// </summary>
		bool isAnimating;
		/// <summary>
		/// Ensures the values are hidden just once, on the first shuffling frame.
		/// </summary>
		bool hasFlipped;
		/// <summary>
		/// Keeps the shuffle from being started a second time. It also makes later action presses
		/// close the screen.
		/// </summary>
		bool hasAnimationStarted;
		/// <summary>
		/// Allows only one pick per showing of the screen.
		/// </summary>
		bool hasBoxBeenSelected;
		int swapCount;

		/// <summary>
		/// Looked up on every access. First throws if no DailyHintsViewContainer was added.
		/// </summary>
		DailyHintsViewContainer container => ViewContainers.OfType<DailyHintsViewContainer>().First();
		/// <summary>
		/// Becomes true only when the swap limit is reached and nothing in the container is still
		/// animating, so a pick cannot land on a tile that is still moving.
		/// </summary>
		bool isFinished {
			get {
				if (swapCount >= TOTAL_SWAP_COUNT) {
					return !container.Positionables.Any(p => AnimationController.IsAnimating(p));
				}

				return false;
			}
		}

		internal DailyHintsController() {
			// Nine cells in row and column order. Only the centre cell (1,1) is FULL, worth one
			// hint; the rest are PARTIAL with values 1 to 3.
			List<DailyHintsItem> items = new List<DailyHintsItem> {
				new DailyHintsItem(0, 0, 1, DailyHintsItem.ItemType.PARTIAL),
				new DailyHintsItem(0, 1, 1, DailyHintsItem.ItemType.PARTIAL),
				new DailyHintsItem(0, 2, 2, DailyHintsItem.ItemType.PARTIAL),
				new DailyHintsItem(1, 0, 2, DailyHintsItem.ItemType.PARTIAL),
				new DailyHintsItem(1, 1, 1, DailyHintsItem.ItemType.FULL),
				new DailyHintsItem(1, 2, 3, DailyHintsItem.ItemType.PARTIAL),
				new DailyHintsItem(2, 0, 3, DailyHintsItem.ItemType.PARTIAL),
				new DailyHintsItem(2, 1, 3, DailyHintsItem.ItemType.PARTIAL),
				new DailyHintsItem(2, 2, 3, DailyHintsItem.ItemType.PARTIAL),
			};

			ViewContainers.Add(new DailyHintsViewContainer(this, items));
			// Stamps today as the time of the last free hints, so Player.AreFreeHintsNeeded stays
			// false for the next day.
			GameRoot.Instance.Player.DailyHintsShown();
		}

		void SwapTwoRandom() {
			if (swapCount >= TOTAL_SWAP_COUNT) {
				return;
			}

			DailyHintsItemView firstView = RandomUtils.GetRandomElement(container.ItemViews);
			DailyHintsItemView secondView;
			// Draws again until a different view comes up. This loop only ends if the container
			// holds at least two item views.
			do {
				secondView = RandomUtils.GetRandomElement(container.ItemViews);
			} while (firstView == secondView);

			// If either view is still moving, the attempt is dropped without counting. Update
			// retries on the next frame, so twenty swaps can take many more than twenty frames.
			if (AnimationController.IsAnimating(firstView) || AnimationController.IsAnimating(secondView)) {
				return;
			}

			swapCount++;
			SoundController.Play(SoundController.SoundType.TILE_UP);
			// The two views trade places: each moves to the other's current centre with a
			// decelerating medium-length animation.
			AnimationController.AddAnimation(new MoveToAnimation(firstView, secondView.RealBounds.Center.ToVector2(), new DecelerateInterpolator(), AnimationBase.DurationType.MEDIUM));
			AnimationController.AddAnimation(new MoveToAnimation(secondView, firstView.RealBounds.Center.ToVector2(), new DecelerateInterpolator(), AnimationBase.DurationType.MEDIUM));
		}

		internal override void GeneratePortraitGraphics() {
			container.Bounds = Bounds;
			base.GeneratePortraitGraphics();
		}

		public override void Update(GameTime gameTime) {
			base.Update(gameTime);

			if (isAnimating) {
				// Values are hidden before the first swap, so the player sees where each prize
				// starts and then has to track it.
				if (!hasFlipped) {
					hasFlipped = true;
					container.MakeValuesInvisible();
				}

				SwapTwoRandom();
				// After the last counted swap the shuffle stops and the explanation view is shown.
				// Picking still waits, through isFinished, for the final animations to end.
				if (swapCount >= TOTAL_SWAP_COUNT) {
					container.ShowExplanationView();
					isAnimating = false;
				}
			}
		}

		public void ActionViewPressed() {
			SoundController.Play(SoundController.SoundType.MENU_OPTION);

			// The first press starts the shuffle and hides the button. Any later press closes the
			// screen, including during the shuffle.
			if (!hasAnimationStarted) {
				isAnimating = true;
				hasAnimationStarted = true;
				container.HideActionView();
				return;
			}

			ScreenController.RemoveScreen();
		}

		public void ItemSelected(DailyHintsItemView view) {
			DailyHintsItem item = view.Item;
			// Tapping an item before the shuffle begins starts it, just as the action button does.
			if (!hasAnimationStarted && !isFinished) {
				isAnimating = true;
				hasAnimationStarted = true;
				container.HideActionView();
				return;
			}

			// Taps during the shuffle, or after a pick has been made, fall through and do nothing.
			if (isFinished && !hasBoxBeenSelected) {
				hasBoxBeenSelected = true;
				container.MakeValueVisible(item);
				container.HideExplanationView();
				container.AnimateLosersFinish(item);
				item.IsWinner = true;
				SoundController.Play(SoundController.SoundType.SPECIAL_POWER);
				// A FULL item adds hints and sends a hint icon to the HUD's hint counter. A
				// PARTIAL item adds word-count progress, which Player advances one word at a time.
				if (item.Type == DailyHintsItem.ItemType.FULL) {
					GameRoot.Instance.Player.IncreaseHints(item.Value);
					ParticleController.AddParticle(new TowardsParticle(AssetController.Hint, view.Bounds.Center.ToVector2(), ScreenController.HudController.HintCountIconBounds.Center.ToVector2(), 2000, ColourUtils.GetColour(ColourUtils.ColourType.ACCENT)));
				}
				else {
					GameRoot.Instance.Player.IncreaseWordCount(item.Value);
					Vector2 center = view.Bounds.Center.ToVector2();
					ParticleController.AddParticle(new TowardsParticle(AssetController.Star, center, ScreenBase.ProgressController.StartProgressPoint, 750, ColourUtils.GetColour(ColourUtils.ColourType.ACCENT)));
				}
			}
		}
	}
}

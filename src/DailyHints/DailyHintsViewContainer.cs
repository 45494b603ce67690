/*
 * Holds the reward tiles plus one action view and one explanation view, and lays them out and runs
 * their animations for the controller. Tiles sit on a grid sized from the largest row and column
 * found in the items.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace WordSlide.DailyHints
{
	internal class DailyHintsViewContainer : ViewContainerBase
	{
		/// <summary>
		/// Filters Positionables into a new list on each access, so adding to or removing from the
		/// result leaves the container unchanged.
		/// </summary>
		internal List<DailyHintsItemView> ItemViews
		{
			get
			{
				return Positionables.OfType<DailyHintsItemView>().ToList();
			}
		}

		/// <summary>
		/// First throws InvalidOperationException if no such view exists; the constructor always
		/// adds exactly one of each.
		/// </summary>
		private DailyHintsActionView actionView
		{
			get
			{
				return Positionables.OfType<DailyHintsActionView>().First();
			}
		}

		private DailyHintsExplanationView explanationView
		{
			get
			{
				return Positionables.OfType<DailyHintsExplanationView>().First();
			}
		}

		internal DailyHintsViewContainer(IDailyHintsController controller, List<DailyHintsItem> items)
		{
			foreach (DailyHintsItem item in items)
			{
				Positionables.Add(new DailyHintsItemView(controller, item));
			}
			Positionables.Add(new DailyHintsActionView(controller, "tap to shuffle and get your reward!"));
			Positionables.Add(new DailyHintsExplanationView("tap any tile to reveal your reward!"));
		}

		internal void HideActionView()
		{
			actionView.AnimateOut();
		}

		internal void HideExplanationView()
		{
			explanationView.AnimateOut();
		}

		internal void ShowExplanationView()
		{
			explanationView.IsVisible = true;
			explanationView.AnimateIn();
		}

		internal void MakeValuesInvisible()
		{
			foreach (DailyHintsItemView itemView in ItemViews)
			{
				// Clears the flag at once, so the value is hidden from the moment the flip is
				// queued rather than only when its callback runs.
				itemView.Item.IsValueVisible = false;
				itemView.FlipInvisible();
			}
		}

		internal void MakeValueVisible(DailyHintsItem item)
		{
			// First throws if no tile holds the item; tiles are matched with ==.
			ItemViews.First((itemView) => itemView.Item == item).FlipVisible();
		}

		internal void AnimateLosersFinish(DailyHintsItem winner)
		{
			foreach (DailyHintsItemView itemView in ItemViews.Where(iv => iv.Item != winner))
			{
				itemView.AnimateLoss();
			}
			actionView.AnimateIn();
			// The text changes after AnimateIn is queued, but Draw reads Text on each frame, so
			// the new label shows while the view slides in.
			actionView.Text = "tap to play wordslide!";
		}

		internal override void GeneratePortraitGraphics()
		{
			int iconSize = (int)(Bounds.Height * 0.80f);
			int textSize = (int)(Bounds.Height * 0.1f);
			int explanationSize = (int)(Bounds.Width * 0.75f);

			Rectangle iconBounds = new Rectangle(Bounds.Left, Bounds.Top, Bounds.Width, iconSize);
			// With Bounds 1000x2000 at the origin: iconSize is 1600, textSize 200 and
			// explanationSize 750, so the action strip is 750x200 at (125, 1600), just below the
			// icon area.
			Rectangle actionBounds = new Rectangle(Bounds.Center.X - explanationSize / 2, iconBounds.Bottom, explanationSize, textSize);

			// Max throws on an empty item list; the counts assume that rows and columns start at
			// 0.
			int numColumns = ItemViews.Max(itemView => itemView.Item.Column) + 1;
			int numRows = ItemViews.Max(itemView => itemView.Item.Row) + 1;

			// Shrinks each side by 10%, so in the example the 1000x1600 area becomes 800x1280 at
			// (100, 160); 3 columns by 4 rows then give 266x320 cells, leaving a 2-pixel remainder
			// unused on the right.
			iconBounds.Inflate(-0.1f * iconBounds.Width, -0.1f * iconBounds.Height);
			int gridWidth = iconBounds.Width / numColumns;
			int gridHeight = iconBounds.Height / numRows;

			foreach (DailyHintsItemView itemView in ItemViews)
			{
				DailyHintsItem item = itemView.Item;
				itemView.SetOriginalBounds(new Rectangle(iconBounds.Left + item.Column * gridWidth, iconBounds.Top + item.Row * gridHeight, gridWidth, gridHeight));
			}

			actionView.SetOriginalBounds(actionBounds);
			// The explanation shares the action strip's row but spans the full width, so the two
			// views cover the same area.
			explanationView.SetOriginalBounds(new Rectangle(Bounds.Left, actionBounds.Top, Bounds.Width, actionBounds.Height));
		}
	}
}

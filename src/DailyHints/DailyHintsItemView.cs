/*
 * Draws one reward tile in the daily hints grid and hides or shows its value through flip
 * animations. A reveal is celebrated with particles and a cheer. Losing tiles flip and then slide
 * off the bottom. Taps are passed to the controller as the selected tile.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WordSlide.Animation;
using WordSlide.Animation.Animations;
using WordSlide.Animation.Interpolators;
using WordSlide.Content;
using WordSlide.Particles;
using WordSlide.Sound;
using WordSlide.Utils;

namespace WordSlide.DailyHints
{
	internal class DailyHintsItemView : ViewBase
	{
		internal readonly IDailyHintsController controller;

		internal DailyHintsItem Item;

		internal DailyHintsItemView(IDailyHintsController controller, DailyHintsItem dailyHintsItem)
		{
			this.controller = controller;
			Item = dailyHintsItem;
		}

		private void MakeInvisible()
		{
			Item.IsValueVisible = false;
		}

		/// <summary>
		/// Callback for the flip in FlipVisible: shows the value, adds 10 letter particles of the
		/// value at the tile centre and 20 confetti particles at random points inside Bounds, then
		/// plays the cheer. Random.Next excludes its upper bound, so a tile spanning x 0 to 100
		/// gives confetti x from 0 to 99.
		/// </summary>
		private void MakeVisible()
		{
			Item.IsValueVisible = true;
			for (int i = 0; i < 10; i++)
			{
				ParticleController.AddParticle(new LetterParticle(Convert.ToString(Item.Value), Bounds.Center.ToVector2(), 1500f, 0));
			}
			for (int j = 0; j < 20; j++)
			{
				ParticleController.AddParticle(new ConfettiParticle(new Vector2(RandomUtils.Rand.Next(Bounds.Left, Bounds.Right), RandomUtils.Rand.Next(Bounds.Top, Bounds.Bottom)), 1500f, 0));
			}
			SoundController.Play(SoundController.SoundType.CHEER);
		}

		/// <summary>
		/// Shows the value before sliding, so a losing tile displays what it held as it falls; the
		/// slide gets a random delay from 1000 to 1999.
		/// </summary>
		private void FallOff()
		{
			Item.IsValueVisible = true;
			AnimationController.AddAnimation(new SlideOutDownAnimation(this, new AccelerateInterpolator(), AnimationBase.DurationType.MEDIUM, RandomUtils.Rand.Next(1000, 2000)));
		}

		internal void FlipInvisible()
		{
			AnimationController.AddAnimation(new FlipAnimation(this, new DecelerateInterpolator(), AnimationBase.DurationType.MEDIUM, MakeInvisible));
		}

		internal void FlipVisible()
		{
			AnimationController.AddAnimation(new FlipAnimation(this, new DecelerateInterpolator(), AnimationBase.DurationType.MEDIUM, MakeVisible));
		}

		/// <summary>
		/// The flip gets its own random delay from 1000 to 1999 and FallOff as its callback, so
		/// each losing tile flips and falls at a different moment.
		/// </summary>
		internal void AnimateLoss()
		{
			AnimationController.AddAnimation(new FlipAnimation(this, new DecelerateInterpolator(), AnimationBase.DurationType.MEDIUM, RandomUtils.Rand.Next(1000, 2000), FallOff));
		}

		public override void AnimateIn()
		{
			base.AnimateIn();
			AnimationController.AddAnimation(new SlideInLeftAnimation(this, OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.SHORT));
		}

		internal override void ViewTouched()
		{
			base.ViewTouched();
			controller.ItemSelected(this);
		}

		/// <summary>
		/// The top half holds the icon and the bottom half the value; for a 100x200 tile the icon
		/// area is 100x100 and iconSize is 35, placed at offset (33, 33) because 35 / 2 is 17.
		/// While the value is hidden, only the blank tile is drawn.
		/// </summary>
		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			spriteBatch.Draw(AssetController.Tile, Bounds, ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY));
			// FULL items use the hint icon; every other type uses the star.
			Texture2D iconTexture = (Item.Type == DailyHintsItem.ItemType.FULL) ? AssetController.Hint : AssetController.Star;
			Rectangle iconAreaBounds = new Rectangle(Bounds.Left, Bounds.Top, Bounds.Width, Bounds.Height / 2);
			Rectangle valueBounds = new Rectangle(Bounds.Left, Bounds.Center.Y, Bounds.Width, Bounds.Height / 2);
			int iconSize = (int)(Math.Min(iconAreaBounds.Width, iconAreaBounds.Height) * 0.35f);
			Rectangle iconBounds = new Rectangle(iconAreaBounds.Center.X - iconSize / 2, iconAreaBounds.Center.Y - iconSize / 2, iconSize, iconSize);
			if (Item.IsValueVisible)
			{
				spriteBatch.Draw(iconTexture, iconBounds, Item.IsWinner ? ColourUtils.GetColour(ColourUtils.ColourType.ACCENT_TEXT) : ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT));
				DrawText(spriteBatch, AssetController.Debug, valueBounds, Convert.ToString(Item.Value), ColourUtils.GetColour(ColourUtils.ColourType.PRIMARY_TEXT), DrawingUtils.Alignment.CENTRE, 0.75f);
			}
		}
	}
}

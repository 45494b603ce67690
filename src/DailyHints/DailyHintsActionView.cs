/*
 * Draws a tappable accent-coloured button whose label can change after construction. It slides in
 * from the left and out to the left, and passes each tap to the daily hints controller.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WordSlide.Animation;
using WordSlide.Animation.Animations;
using WordSlide.Animation.Interpolators;
using WordSlide.Content;
using WordSlide.Utils;

namespace WordSlide.DailyHints
{
	internal class DailyHintsActionView : ViewBase
	{
		/// <summary>
		/// Left mutable so DailyHintsViewContainer can swap the label after the reward is revealed;
		/// the new text appears on the next Draw.
		/// </summary>
		internal string Text;

		private readonly IDailyHintsController controller;

		internal DailyHintsActionView(IDailyHintsController controller, string text)
		{
			this.controller = controller;
			Text = text;
		}

		public override void AnimateIn()
		{
			base.AnimateIn();
			AnimationController.AddAnimation(new SlideInLeftAnimation(this, OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.SHORT));
		}

		public override void AnimateOut()
		{
			base.AnimateOut();
			AnimationController.AddAnimation(new SlideOutLeftAnimation(this, new DecelerateInterpolator(), AnimationBase.DurationType.SHORT, 0f));
		}

		/// <summary>
		/// Base handling runs first, then the controller decides what the press means at this point
		/// in the reward flow.
		/// </summary>
		internal override void ViewTouched()
		{
			base.ViewTouched();
			controller.ActionViewPressed();
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			spriteBatch.Draw(AssetController.Tile, RealBounds, ColourUtils.GetColour(ColourUtils.ColourType.ACCENT));
			DrawText(spriteBatch, AssetController.Debug, Text, ColourUtils.GetColour(ColourUtils.ColourType.ACCENT_TEXT), DrawingUtils.Alignment.CENTRE, 0.85f);
		}
	}
}

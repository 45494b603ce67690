/*
 * Draws a plain accent-coloured label with no background that slides in from the left; it adds no
 * tap handling and no exit animation of its own.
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
	internal class DailyHintsTextView : ViewBase
	{
		private readonly string text;

		internal DailyHintsTextView(string text)
		{
			this.text = text;
		}

		public override void AnimateIn()
		{
			base.AnimateIn();
			AnimationController.AddAnimation(new SlideInLeftAnimation(this, OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.SHORT));
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			// The text uses ACCENT, the colour the other daily hints views use for their
			// backgrounds.
			DrawText(spriteBatch, AssetController.Debug, text, ColourUtils.GetColour(ColourUtils.ColourType.ACCENT), DrawingUtils.Alignment.CENTRE, 0.8f);
		}
	}
}

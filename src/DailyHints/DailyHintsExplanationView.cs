/*
 * Draws an accent-coloured text banner that starts hidden and appears only on request, sliding in
 * from the left and out to the left.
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
	internal class DailyHintsExplanationView : ViewBase
	{
		private readonly string text;

		internal DailyHintsExplanationView(string text)
		{
			this.text = text;
			// Hidden from construction, so any early AnimateIn call leaves it off screen until
			// ShowExplanationView sets IsVisible to true.
			IsVisible = false;
		}

		public override void AnimateIn()
		{
			// Because of this guard, callers must set IsVisible before AnimateIn; AnimateOut has
			// no such guard.
			if (!IsVisible)
				return;
			base.AnimateIn();
			AnimationController.AddAnimation(new SlideInLeftAnimation(this, OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.SHORT));
		}

		public override void AnimateOut()
		{
			base.AnimateOut();
			AnimationController.AddAnimation(new SlideOutLeftAnimation(this, new DecelerateInterpolator(), AnimationBase.DurationType.SHORT, 0f));
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			spriteBatch.Draw(AssetController.Pixel, RealBounds, ColourUtils.GetColour(ColourUtils.ColourType.ACCENT));
			DrawText(spriteBatch, AssetController.Debug, text, ColourUtils.GetColour(ColourUtils.ColourType.ACCENT_TEXT), DrawingUtils.Alignment.CENTRE, 0.8f);
		}
	}
}

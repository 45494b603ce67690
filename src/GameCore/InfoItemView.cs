/*
 * A single line of text drawn at the top of its bounds, at 0.8 scale, in the background-item
 * colour. It slides in from the left when shown and out to the left when hidden.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WordSlide.Animation;
using WordSlide.Animation.Animations;
using WordSlide.Animation.Interpolators;
using WordSlide.Content;
using WordSlide.Utils;

namespace WordSlide.GameCore {
	class InfoItemView : ViewBase {
		internal string Text;

		internal InfoItemView(string text) {
			Text = text;
		}

		public override void AnimateIn() {
			base.AnimateIn();
			// Slides in to OriginalBounds. InfoViewContainer sets OriginalBounds during layout, so
			// layout must run before this.
			AnimationController.AddAnimation(new SlideInLeftAnimation(this, OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.SHORT));
		}

		public override void AnimateOut() {
			base.AnimateOut();
			AnimationController.AddAnimation(new SlideOutLeftAnimation(this, new AccelerateInterpolator(), AnimationBase.DurationType.SHORT));
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
			DrawText(spriteBatch, AssetController.Debug, Text, ColourUtils.GetColour(ColourUtils.ColourType.BACKGROUND_ITEM), DrawingUtils.Alignment.TOP, 0.8f);
		}
	}
}

/*
 * Shows the category image for a theme name, loaded once when the view is built. The image is
 * scaled into the view's bounds with padding and drawn untinted, sliding in from the right and out
 * to the right.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WordSlide.Animation;
using WordSlide.Animation.Animations;
using WordSlide.Animation.Interpolators;
using WordSlide.Content;
using WordSlide.Utils;

namespace WordSlide.GameCore {
	class NewThemeImageView : ViewBase {
		Texture2D texture;

		internal NewThemeImageView(string themeName) {
			// 0.1 padding keeps the image away from the view's edges.
			Padding = new DrawingUtils.Padding(0.1f);
			texture = AssetController.GetCategoryImage(themeName);
		}

		public override void AnimateIn() {
			base.AnimateIn();
			AnimationController.AddAnimation(new SlideInRightAnimation(this, OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.MEDIUM));
		}

		public override void AnimateOut() {
			base.AnimateOut();
			AnimationController.AddAnimation(new SlideOutRightAnimation(this, new DecelerateInterpolator(), AnimationBase.DurationType.MEDIUM));
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
			DrawScaledImage(spriteBatch, texture, Color.White);
		}
	}
}

/*
 * Draws a "play!" button in the accent colour for the new-theme screen and asks the game
 * controller to dismiss the screen when touched. It slides in from the right and out to the right
 * over a medium duration.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WordSlide.Animation;
using WordSlide.Animation.Animations;
using WordSlide.Animation.Interpolators;
using WordSlide.Content;
using WordSlide.Utils;

namespace WordSlide.GameCore {
	class NewThemeConfirmView : ViewBase {
		readonly IGameController controller;

		internal NewThemeConfirmView(IGameController controller) {
			this.controller = controller;
		}

		public override void AnimateIn() {
			base.AnimateIn();
			AnimationController.AddAnimation(new SlideInRightAnimation(this, OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.MEDIUM));
		}

		public override void AnimateOut() {
			base.AnimateOut();
			AnimationController.AddAnimation(new SlideOutRightAnimation(this, new DecelerateInterpolator(), AnimationBase.DurationType.MEDIUM));
		}

		internal override void ViewTouched() {
			base.ViewTouched();
			// The base touch handling runs first, then the game controller is told to dismiss the
			// new theme.
			controller.DismissNewTheme();
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
			// The button is three quarters of the view's height and three times as wide as it is
			// tall. It is centred horizontally and aligned to the top. A 100 px tall view gives a
			// button 225 px wide and 75 px tall.
			int buttonHeight = (int) (Bounds.Height * 0.75f);
			int buttonWidth = buttonHeight * 3;

			Rectangle buttonBounds = new Rectangle(Bounds.Center.X - buttonWidth / 2, Bounds.Top, buttonWidth, buttonHeight);
			spriteBatch.Draw(AssetController.Button, buttonBounds, ColourUtils.GetColour(ColourUtils.ColourType.ACCENT));

			DrawText(spriteBatch, AssetController.Debug, buttonBounds, "play!", ColourUtils.GetColour(ColourUtils.ColourType.ACCENT_TEXT), DrawingUtils.Alignment.CENTRE);
		}
	}
}

/*
 * Holds one InfoItemView, created with empty text, and reuses it. Adding sets the text and slides
 * it in. Removing only blanks the text. Layout gives the view the container's full bounds.
 */
using System.Linq;
using Microsoft.Xna.Framework;

namespace WordSlide.GameCore {
	class InfoViewContainer : ViewContainerBase {
		InfoItemView infoView => Positionables.OfType<InfoItemView>().FirstOrDefault();

		internal InfoViewContainer() {
			Positionables.Add(new InfoItemView(""));
		}

		internal void AddInfoView(string text) {
			infoView.Text = text;
			infoView.AnimateIn();
		}

		internal void RemoveInfoView() {
			infoView.Text = "";
		}

		internal override void GeneratePortraitGraphics() {
			infoView.Bounds = Bounds;
			infoView.OriginalBounds = Bounds;
		}
	}
}

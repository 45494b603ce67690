/*
 * Owns the progress bar strip. It holds one ProgressViewContainer and gives it these bounds, reads
 * the player's free hint progress for the view, and exposes the fill's start and end points.
 */
using System.Linq;
using Microsoft.Xna.Framework;

namespace WordSlide.Progress
{
    class ProgressController : ControllerBase, IProgressController
    {
        /// <summary>
        /// The top is a PANEL_HEIGHT share of the screen height, and the height is 5% of it, so 100
        /// px on a 2000 px screen.
        /// </summary>
        public override Rectangle Bounds { get; set; } = new Rectangle(0, (int)(Hud.HudController.PANEL_HEIGHT * GameRoot.Instance.ScreenSize.Y), (int)GameRoot.Instance.ScreenSize.X, (int)(PROGRESS_HEIGHT * GameRoot.Instance.ScreenSize.Y));

        internal const float PROGRESS_HEIGHT = 0.05f;

        private ProgressViewContainer Container => ViewContainers.OfType<ProgressViewContainer>().First();
        internal Vector2 StartProgressPoint => Container.StartProgressPoint;
        internal Vector2 EndProgressPoint => Container.EndProgressPoint;

        internal ProgressController()
        {
            ViewContainers.Add(new ProgressViewContainer(this));
        }

        public override void AnimateIn()
        {
            // The container slides in only when the top screen is full screen.
            if (Screen.ScreenController.GetTopScreen().IsFullScreen)
            {
                Container.AnimateIn();
            }
            base.AnimateIn();
        }

        internal override void GeneratePortraitGraphics()
        {
            Container.SetOriginalBounds(Bounds);
            base.GeneratePortraitGraphics();
        }

        public float GetProgress()
        {
            return GameRoot.Instance.Player.FreeHintProgress;
        }

        public void UpdateProgress()
        {
            Container.UpdateProgress();
        }
    }
}

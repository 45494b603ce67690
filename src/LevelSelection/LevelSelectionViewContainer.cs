/*
 * Builds the scrolling level list. It adds one header for the level type, then one row for each
 * database level whose type and grid height and width match. During layout the header takes the
 * top 30% of the height, and the remaining height is shared equally among the rows.
 */
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;

using WordSlide.Animation.Interpolators;
using WordSlide.Common;
using WordSlide.GameCore;
using WordSlide.Utils;

namespace WordSlide.LevelSelection
{
    class LevelSelectionViewContainer : ScrollViewContainer
    {
        /// <summary>
        /// Both lookups filter Positionables again on each access. levelViews builds a new list
        /// every time, so the layout loop re-queries on each iteration.
        /// </summary>
        private List<LevelSelectionItemView> levelViews => this.Positionables.OfType<LevelSelectionItemView>().ToList();
        private LevelSelectionHeaderView headerView => this.Positionables.OfType<LevelSelectionHeaderView>().First();

        internal LevelSelectionViewContainer(ILevelSelectionController controller, string levelType, int rows, int columns) : base()
        {
            this.Padding = new DrawingUtils.Padding(0.1f, 0f);

            // Rows are interpreted as grid height and columns as grid width, which matches how
            // LevelOverController rebuilds this screen.
            IEnumerable<Level> levels = GameRoot.Instance.Db.GetLevels().Where(level => level.LevelType == levelType && level.Grid.Height == rows && level.Grid.Width == columns);

            // The header is added before the rows, and it must exist for the headerView lookup to
            // succeed.
            this.Positionables.Add(new LevelSelectionHeaderView(levelType));

            foreach (Level level in levels)
            {
                this.Positionables.Add(new LevelSelectionItemView(controller, level));
            }
        }

        internal override void GeneratePortraitGraphics()
        {
            int headerHeight = (int)(this.Bounds.Height * 0.3f);
            // Integer division spreads the remaining height across the rows. For example, a height
            // of 1000 gives a 300 header, and 7 levels then get 700 / 7 = 100 each.
            int viewHeight = (this.Bounds.Height - headerHeight) / this.levelViews.Count;

            this.headerView.SetOriginalBounds(new Rectangle(this.Bounds.Left, this.Bounds.Top, this.Bounds.Width, headerHeight));

            for (int i = 0; i < this.levelViews.Count; i++) {
                // Rows stack below the header's RealBounds bottom, one viewHeight apart.
                this.levelViews[i].SetOriginalBounds(new Rectangle(this.Bounds.Left, this.headerView.RealBounds.Bottom + i * viewHeight, this.Bounds.Width, viewHeight));
            }
        }
    }
}

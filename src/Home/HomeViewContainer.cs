/*
 * Builds the scrolling list of home cards by grouping all levels from the database. It lays the
 * cards out so the card holding the latest unlocked level sits at the top, and on each update it
 * gives every card one text scale.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using WordSlide.Common;
using WordSlide.Content;
using WordSlide.GameCore;
using WordSlide.Utils;

namespace WordSlide.Home
{
    class HomeViewContainer : ScrollViewContainer
    {
        private readonly IHomeController controller;

        private List<Level> levels;
        private List<HomeItemView> itemViews => Positionables.OfType<HomeItemView>().ToList();

        private string longestTitle = "";

        internal HomeViewContainer(IHomeController controller)
        {
            Padding = new DrawingUtils.Padding(0.1f, 0f);

            this.controller = controller;
            SetupGroups();
        }

        internal void SetupGroups()
        {
            Positionables.Clear();
            levels = GameRoot.Instance.Db.GetLevels().OrderBy(level => level.Number).ToList();

            // Levels that share a cell count and a type form one group, since Tuple compares by
            // value. Each group is sorted by red herrings, and the groups run from fewest cells
            // up.
            foreach (var kvp in levels.GroupBy(l => new Tuple<int, string>(l.Grid.CellCount, l.LevelType)).ToDictionary(g => g.Key, g => g.OrderBy(l => l.Grid.RedHerrings).ToList()).OrderBy(l => l.Key.Item1))
            {
                Positionables.Add(new HomeItemView(controller, kvp.Value));
                longestTitle = kvp.Value[0].LevelType.Length > longestTitle.Length ? kvp.Value[0].LevelType : longestTitle;
            }
        }

        internal override void GeneratePortraitGraphics()
        {
            HomeItemView latestView = itemViews.FirstOrDefault(itemView => itemView.Levels.FirstOrDefault(level => level.Number == GameRoot.Instance.Db.GetLatestUnlocked().Number) != null);
            // IndexOf gives -1 when no card holds that level, which shifts every card down by one
            // row.
            int selectedIndex = itemViews.IndexOf(latestView);
            int itemHeight = (Bounds.Width / 3);

            Animation.AnimationController.Clear();
            for (int i = 0 ; i < itemViews.Count ; i++)
            {
                HomeItemView itemView = itemViews[i];
                int left = Bounds.Left;
                // Each card is one third of the width tall, and the cards are stacked from the
                // selected card at Bounds.Top: with a 600 px width and selectedIndex 2, the first
                // card starts 400 px above the top.
                int top = Bounds.Top + (i - selectedIndex) * itemHeight;
                itemView.SetOriginalBounds(new Rectangle(left,
                                                         top,
                                                         Bounds.Width,
                                                         itemHeight));
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // The fit box matches the 60% title column and the full card height, so one scale fits
            // the longest level type on every card.
            float scale = DrawingUtils.GetTextFitScale(AssetController.Debug, longestTitle, new Rectangle(0, 0, (int)(Bounds.Width * 0.6f), (Bounds.Width / 3)), 0.9f);
            foreach (HomeItemView itemView in itemViews)
            {
                itemView.Scale = scale;
            }
        }
    }
}

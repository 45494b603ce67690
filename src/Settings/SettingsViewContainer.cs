using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;

using WordSlide.Utils;

namespace WordSlide.Settings
{
    /// <summary>
    /// Stacks one row per item from the top; a row is at most a quarter of the width tall.
    /// </summary>
    class SettingsViewContainer : ViewContainerBase
    {
        private List<SettingsItemView> itemViews => Positionables.OfType<SettingsItemView>().ToList();

        internal SettingsViewContainer(ISettingsController controller, List<SettingsItem> items)
        {
            Padding = new DrawingUtils.Padding(0.1f, 0f);

            foreach (SettingsItem item in items)
            {
                Positionables.Add(new SettingsItemView(controller, item));
            }
        }

        internal override void GeneratePortraitGraphics()
        {
            int rowHeight = Math.Min(Bounds.Height / itemViews.Count, Bounds.Width / 4);
            for (int i = 0; i < itemViews.Count; i++)
            {
                itemViews[i].SetOriginalBounds(new Rectangle(Bounds.Left, Bounds.Top + i * rowHeight, Bounds.Width, rowHeight));
            }
        }
    }
}

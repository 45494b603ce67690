/*
 * Receives the list of levels behind a selected home screen item.
 */
using System.Collections.Generic;
using WordSlide.GameCore;

namespace WordSlide.Home
{
    interface IHomeController
    {
        void HomeItemSelected(List<Level> levels);
    }
}

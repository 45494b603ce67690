/*
 * Reports which Level the player picked on the selection screen.
 */
using WordSlide.GameCore;

namespace WordSlide.LevelSelection
{
    interface ILevelSelectionController
    {
        void LevelSelected(Level level);
    }
}
